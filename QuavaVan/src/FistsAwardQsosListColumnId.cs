/*
 * Names each column of an award QSO list by its own single bit, so a set of columns fits in one
 * 64-bit value, built with bitwise OR and tested with bitwise AND.
 */
namespace QuavaVan
{
    using System;

    /// <summary>
    /// Flags makes ToString on a combined value list every set member, so Date | Band prints as
    /// "Date, Band".
    /// </summary>
    [Flags]
    internal enum FistsAwardQsosListColumnId : ulong
    {
        Date                = 1UL << 0,
        Start               = 1UL << 1,
        End                 = 1UL << 2,
        Callsign            = 1UL << 3,
        Band                = 1UL << 4,
        Member              = 1UL << 5,
        Cc                  = 1UL << 6,
        State               = 1UL << 7,
        AlphaNumeric        = 1UL << 8,
        AreaCode            = 1UL << 9,
        Name                = 1UL << 10,
        Qth                 = 1UL << 11,
        Prefix              = 1UL << 12,
        TxPower             = 1UL << 13,
        RxPower             = 1UL << 14,
        Points              = 1UL << 15,
        Duration            = 1UL << 16,
        RstRcvd             = 1UL << 17,
        RstSent             = 1UL << 18,
        Gridsquare          = 1UL << 19,
        Mode                = 1UL << 20,
        Freq                = 1UL << 21,
        Age                 = 1UL << 22,
        Explain             = 1UL << 23,
        QslMsg              = 1UL << 24,
        MyGridsquare        = 1UL << 25,
        Distance            = 1UL << 26,
        Multiplier          = 1UL << 27,
        SubPoints           = 1UL << 28,
        Temperature         = 1UL << 29,
        Country             = 1UL << 30,
        Dxcc                = 1UL << 31,
        /// <summary>
        /// Bit 32 lies past the range of a 32-bit int, which is why the enum is based on ulong and
        /// every shift starts from 1UL.
        /// </summary>
        Comment             = 1UL << 32,
    }
}
