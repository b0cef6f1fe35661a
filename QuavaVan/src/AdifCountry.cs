/*
 * Maps entity numbers to uppercase country names and builds a title-cased list of those names for
 * a combo box. LoadValues fills both arrays the first time StringToDb or GetComboList is called.
 * Both methods test only values for null before calling it. Numbers that have no name stay null in
 * values. The combo list leaves those gaps out, so a position in it does not equal an entity
 * number.
 */
using System;
using System.Collections.Generic;

namespace QuavaVan {
  public class AdifCountry {
    /// <summary>
    /// Indexed directly by entity number from 0 to AdifDxcc.MaxDxcc; any index never assigned below
    /// stays null, whether or not a NO HIT marker names it.
    /// </summary>
    static string[] values;
    /// <summary>
    /// Holds the non-empty names in ascending entity order with the gaps removed, so entity 74 "El
    /// Salvador" sits at position 73 because 73 is empty; a name stored under two numbers appears
    /// twice.
    /// </summary>
    static string[] comboValues;

    static void LoadValues() {
      // Sized MaxDxcc + 1 so that the highest index assigned below, 522, is in range; assigning a
      // higher number without raising MaxDxcc would throw IndexOutOfRangeException.
      values = new string[AdifDxcc.MaxDxcc + 1];
      // Index 0 equals AdifDxcc.KnownNotDxcc, and "None" also becomes the first combo entry
      // unchanged, since its letters after the first are already lowercase.
      values[0] = "None";
      values[1] = "CANADA";
      values[2] = "ABU AIL IS.";
      values[3] = "AFGHANISTAN";
      values[4] = "AGALEGA & ST. BRANDON IS.";
      values[5] = "ALAND IS.";
      values[6] = "ALASKA";
      values[7] = "ALBANIA";
      values[8] = "ALDABRA";
      values[9] = "AMERICAN SAMOA";
      values[10] = "AMSTERDAM & ST. PAUL IS.";
      values[11] = "ANDAMAN & NICOBAR IS.";
      values[12] = "ANGUILLA";
      values[13] = "ANTARCTICA";
      values[14] = "ARMENIA";
      values[15] = "ASIATIC RUSSIA";
      values[16] = "NEW ZEALAND SUBANTARCTIC ISLANDS";
      values[17] = "AVES I.";
      values[18] = "AZERBAIJAN";
      values[19] = "BAJO NUEVO";
      values[20] = "BAKER & HOWLAND IS.";
      values[21] = "BALEARIC IS.";
      values[22] = "PALAU";
      values[23] = "BLENHEIM REEF";
      values[24] = "BOUVET";
      values[25] = "BRITISH NORTH BORNEO";
      values[26] = "BRITISH SOMALILAND";
      values[27] = "BELARUS";
      values[28] = "CANAL ZONE";
      values[29] = "CANARY IS.";
      values[30] = "CELEBE & MOLUCCA IS.";
      // Title-casing keeps each word's first character as it is and lowercases the rest, so
      // "(BRITISH" becomes "(british" and this entry reads "C. Kiribati (british Phoenix Is.)".
      values[31] = "C. KIRIBATI (BRITISH PHOENIX IS.)";
      values[32] = "CEUTA & MELILLA";
      values[33] = "CHAGOS IS.";
      values[34] = "CHATHAM IS.";
      values[35] = "CHRISTMAS I.";
      values[36] = "CLIPPERTON I.";
      values[37] = "COCOS I.";
      values[38] = "COCOS (KEELING) IS.";
      values[39] = "COMOROS";
      values[40] = "CRETE";
      values[41] = "CROZET I.";
      values[42] = "DAMAO, DIU";
      values[43] = "DESECHEO I.";
      values[44] = "DESROCHES";
      values[45] = "DODECANESE";
      values[46] = "EAST MALAYSIA";
      values[47] = "EASTER I.";
      values[48] = "E. KIRIBATI (LINE IS.)";
      values[49] = "EQUATORIAL GUINEA";
      values[50] = "MEXICO";
      values[51] = "ERITREA";
      values[52] = "ESTONIA";
      values[53] = "ETHIOPIA";
      values[54] = "EUROPEAN RUSSIA";
      values[55] = "FARQUHAR";
      values[56] = "FERNANDO DE NORONHA";
      values[57] = "FRENCH EQUATORIAL AFRICA";
      values[58] = "FRENCH INDO-CHINA";
      values[59] = "FRENCH WEST AFRICA";
      values[60] = "BAHAMAS";
      values[61] = "FRANZ JOSEF LAND";
      values[62] = "BARBADOS";
      values[63] = "FRENCH GUIANA";
      values[64] = "BERMUDA";
      values[65] = "BRITISH VIRGIN IS.";
      values[66] = "BELIZE";
      values[67] = "FRENCH INDIA";
      // Words are split only on spaces, so the slash keeps "SAUDI" inside one word and the result
      // is "Kuwait/saudi Arabia Neutral Zone".
      values[68] = "KUWAIT/SAUDI ARABIA NEUTRAL ZONE";
      values[69] = "CAYMAN IS.";
      values[70] = "CUBA";
      values[71] = "GALAPAGOS IS.";
      values[72] = "DOMINICAN REPUBLIC";
      //NO HIT 73
      values[74] = "EL SALVADOR";
      values[75] = "GEORGIA";
      values[76] = "GUATEMALA";
      values[77] = "GRENADA";
      values[78] = "HAITI";
      values[79] = "GUADELOUPE";
      values[80] = "HONDURAS";
      values[81] = "GERMANY";
      values[82] = "JAMAICA";
      //NO HIT 83
      values[84] = "MARTINIQUE";
      // The comma stays attached to its word, giving "Bonaire, Curacao" in the combo list.
      values[85] = "BONAIRE, CURACAO";
      values[86] = "NICARAGUA";
      //NO HIT 87
      values[88] = "PANAMA";
      values[89] = "TURKS & CAICOS IS.";
      values[90] = "TRINIDAD & TOBAGO";
      values[91] = "ARUBA";
      //NO HIT 92
      values[93] = "GEYSER REEF";
      values[94] = "ANTIGUA & BARBUDA";
      values[95] = "DOMINICA";
      values[96] = "MONTSERRAT";
      values[97] = "ST. LUCIA";
      values[98] = "ST. VINCENT";
      values[99] = "GLORIOSO IS.";
      values[100] = "ARGENTINA";
      values[101] = "GOA";
      values[102] = "GOLD COAST, TOGOLAND";
      values[103] = "GUAM";
      values[104] = "BOLIVIA";
      values[105] = "GUANTANAMO BAY";
      values[106] = "GUERNSEY";
      values[107] = "GUINEA";
      values[108] = "BRAZIL";
      values[109] = "GUINEA-BISSAU";
      // The same name is stored again at 510, so the combo list contains "Palestine" twice.
      values[110] = "HAWAII";
      values[111] = "HEARD I.";
      values[112] = "CHILE";
      values[113] = "IFNI";
      values[114] = "ISLE OF MAN";
      values[115] = "ITALIAN SOMALILAND";
      values[116] = "COLOMBIA";
      values[117] = "ITU HQ";
      values[118] = "JAN MAYEN";
      values[119] = "JAVA";
      values[120] = "ECUADOR";
      //NO HIT 121
      values[122] = "JERSEY";
      values[123] = "JOHNSTON I.";
      values[124] = "JUAN DE NOVA, EUROPA";
      values[125] = "JUAN FERNANDEZ IS.";
      values[126] = "KALININGRAD";
      values[127] = "KAMARAN IS.";
      values[128] = "KARELO-FINNISH REPUBLIC";
      values[129] = "GUYANA";
      values[130] = "KAZAKHSTAN";
      values[131] = "KERGUELEN IS.";
      values[132] = "PARAGUAY";
      values[133] = "KERMADEC IS.";
      values[134] = "KINGMAN REEF";
      values[135] = "KYRGYZSTAN";
      values[136] = "PERU";
      values[137] = "REPUBLIC OF KOREA";
      values[138] = "KURE I.";
      values[139] = "KURIA MURIA I.";
      values[140] = "SURINAME";
      values[141] = "FALKLAND IS.";
      values[142] = "LAKSHADWEEP IS.";
      values[143] = "LAOS";
      values[144] = "URUGUAY";
      values[145] = "LATVIA";
      values[146] = "LITHUANIA";
      values[147] = "LORD HOWE I.";
      values[148] = "VENEZUELA";
      values[149] = "AZORES";
      values[150] = "AUSTRALIA";
      values[151] = "MALYJ VYSOTSKIJ I.";
      values[152] = "MACAO";
      values[153] = "MACQUARIE I.";
      values[154] = "YEMEN ARAB REPUBLIC";
      values[155] = "MALAYA";
      //NO HIT 156
      values[157] = "NAURU";
      values[158] = "VANUATU";
      values[159] = "MALDIVES";
      values[160] = "TONGA";
      values[161] = "MALPELO I.";
      values[162] = "NEW CALEDONIA";
      values[163] = "PAPUA NEW GUINEA";
      values[164] = "MANCHURIA";
      values[165] = "MAURITIUS";
      values[166] = "MARIANA IS.";
      values[167] = "MARKET REEF";
      values[168] = "MARSHALL IS.";
      values[169] = "MAYOTTE";
      values[170] = "NEW ZEALAND";
      values[171] = "MELLISH REEF";
      values[172] = "PITCAIRN I.";
      values[173] = "MICRONESIA";
      values[174] = "MIDWAY I.";
      values[175] = "FRENCH POLYNESIA";
      values[176] = "FIJI";
      values[177] = "MINAMI TORISHIMA";
      values[178] = "MINERVA REEF";
      values[179] = "MOLDOVA";
      values[180] = "MOUNT ATHOS";
      values[181] = "MOZAMBIQUE";
      values[182] = "NAVASSA I.";
      values[183] = "NETHERLANDS BORNEO";
      values[184] = "NETHERLANDS NEW GUINEA";
      values[185] = "SOLOMON IS.";
      values[186] = "NEWFOUNDLAND, LABRADOR";
      values[187] = "NIGER";
      values[188] = "NIUE";
      values[189] = "NORFOLK I.";
      values[190] = "SAMOA";
      values[191] = "NORTH COOK IS.";
      values[192] = "OGASAWARA";
      values[193] = "OKINAWA (RYUKYU IS.)";
      values[194] = "OKINO TORI-SHIMA";
      values[195] = "ANNOBON I.";
      values[196] = "PALESTINE";
      values[197] = "PALMYRA & JARVIS IS.";
      values[198] = "PAPUA TERRITORY";
      values[199] = "PETER 1 I.";
      values[200] = "PORTUGUESE TIMOR";
      values[201] = "PRINCE EDWARD & MARION IS.";
      values[202] = "PUERTO RICO";
      values[203] = "ANDORRA";
      values[204] = "REVILLAGIGEDO";
      values[205] = "ASCENSION I.";
      values[206] = "AUSTRIA";
      values[207] = "RODRIGUES I.";
      values[208] = "RUANDA-URUNDI";
      values[209] = "BELGIUM";
      values[210] = "SAAR";
      values[211] = "SABLE I.";
      values[212] = "BULGARIA";
      values[213] = "SAINT MARTIN";
      values[214] = "CORSICA";
      values[215] = "CYPRUS";
      values[216] = "SAN ANDRES & PROVIDENCIA";
      values[217] = "SAN FELIX & SAN AMBROSIO";
      values[218] = "CZECHOSLOVAKIA";
      values[219] = "SAO TOME & PRINCIPE";
      values[220] = "SARAWAK";
      values[221] = "DENMARK";
      values[222] = "FAROE IS.";
      values[223] = "ENGLAND";
      values[224] = "FINLAND";
      values[225] = "SARDINIA";
      values[226] = "SAUDI ARABIA/IRAQ NEUTRAL ZONE";
      values[227] = "FRANCE";
      values[228] = "SERRANA BANK & RONCADOR CAY";
      values[229] = "GERMAN DEMOCRATIC REPUBLIC";
      values[230] = "FEDERAL REPUBLIC OF GERMANY";
      values[231] = "SIKKIM";
      values[232] = "SOMALIA";
      values[233] = "GIBRALTAR";
      values[234] = "SOUTH COOK IS.";
      values[235] = "SOUTH GEORGIA I.";
      values[236] = "GREECE";
      values[237] = "GREENLAND";
      values[238] = "SOUTH ORKNEY IS.";
      values[239] = "HUNGARY";
      values[240] = "SOUTH SANDWICH IS.";
      values[241] = "SOUTH SHETLAND IS.";
      values[242] = "ICELAND";
      // Every word is capitalised, short ones included, giving "People's Democratic Rep. Of
      // Yemen".
      values[243] = "PEOPLE'S DEMOCRATIC REP. OF YEMEN";
      values[244] = "SOUTHERN SUDAN";
      values[245] = "IRELAND";
      values[246] = "SOVEREIGN MILITARY ORDER OF MALTA";
      values[247] = "SPRATLY IS.";
      values[248] = "ITALY";
      values[249] = "ST. KITTS & NEVIS";
      values[250] = "ST. HELENA";
      values[251] = "LIECHTENSTEIN";
      values[252] = "ST. PAUL I.";
      values[253] = "ST. PETER & ST. PAUL ROCKS";
      values[254] = "LUXEMBOURG";
      values[255] = "ST. MAARTEN, SABA, ST. EUSTATIUS";
      values[256] = "MADEIRA IS.";
      values[257] = "MALTA";
      values[258] = "SUMATRA";
      values[259] = "SVALBARD";
      values[260] = "MONACO";
      values[261] = "SWAN IS.";
      values[262] = "TAJIKISTAN";
      values[263] = "NETHERLANDS";
      values[264] = "TANGIER";
      values[265] = "NORTHERN IRELAND";
      values[266] = "NORWAY";
      values[267] = "TERRITORY OF NEW GUINEA";
      values[268] = "TIBET";
      values[269] = "POLAND";
      values[270] = "TOKELAU IS.";
      values[271] = "TRIESTE";
      values[272] = "PORTUGAL";
      values[273] = "TRINDADE & MARTIM VAZ IS.";
      values[274] = "TRISTAN DA CUNHA & GOUGH I.";
      values[275] = "ROMANIA";
      values[276] = "TROMELIN I.";
      values[277] = "ST. PIERRE & MIQUELON";
      values[278] = "SAN MARINO";
      values[279] = "SCOTLAND";
      values[280] = "TURKMENISTAN";
      values[281] = "SPAIN";
      values[282] = "TUVALU";
      values[283] = "UK SOVEREIGN BASE AREAS ON CYPRUS";
      values[284] = "SWEDEN";
      values[285] = "VIRGIN IS.";
      values[286] = "UGANDA";
      values[287] = "SWITZERLAND";
      values[288] = "UKRAINE";
      values[289] = "UNITED NATIONS HQ";
      //no hit 290
      values[291] = "UNITED STATES OF AMERICA";
      values[292] = "UZBEKISTAN";
      values[293] = "VIET NAM";
      values[294] = "WALES";
      values[295] = "VATICAN";
      values[296] = "SERBIA";
      values[297] = "WAKE I.";
      values[298] = "WALLIS & FUTUNA IS.";
      values[299] = "WEST MALAYSIA";
      // Index 300 is never assigned and stays null. This name becomes "W. Kiribati (gilbert Is. )"
      // because the lone ")" is a word of its own.
      values[301] = "W. KIRIBATI (GILBERT IS. )";
      values[302] = "WESTERN SAHARA";
      values[303] = "WILLIS I.";
      values[304] = "BAHRAIN";
      values[305] = "BANGLADESH";
      values[306] = "BHUTAN";
      values[307] = "ZANZIBAR";
      values[308] = "COSTA RICA";
      values[309] = "MYANMAR";
      //NO HIT 310
      //NO HIT 311
      values[312] = "CAMBODIA";
      //NO HIT 313
      //NO HIT 314
      values[315] = "SRI LANKA";
      //NO HIT 316
      //NO HIT 317
      values[318] = "CHINA";
      //NO HIT 319
      //NO HIT 320
      values[321] = "HONG KONG";
      //NO HIT 322
      //NO HIT 323
      values[324] = "INDIA";
      //NO HIT 325
      //NO HIT 326
      values[327] = "INDONESIA";
      //NO HIT 328
      //NO HIT 329
      values[330] = "IRAN";
      //NO HIT 331
      //NO HIT 332
      values[333] = "IRAQ";
      //NO HIT 334
      //NO HIT 335
      values[336] = "ISRAEL";
      //NO HIT 337
      //NO HIT 338
      values[339] = "JAPAN";
      //NO HIT 340
      //NO HIT 341
      values[342] = "JORDAN";
      // Index 343 has neither an entry nor a marker and stays null.
      values[344] = "DEMOCRATIC PEOPLE'S REP. OF KOREA";
      values[345] = "BRUNEI DARUSSALAM";
      //NO HIT 346
      //NO HIT 347
      values[348] = "KUWAIT";
      //NO HIT 349
      //NO HIT 350
      //NO HIT 351
      //NO HIT 352
      //NO HIT 353
      values[354] = "LEBANON";
      //NO HIT 355
      //NO HIT 356
      //NO HIT 357
      //NO HIT 358
      //NO HIT 359
      //NO HIT 360
      //NO HIT 361
      //NO HIT 362
      values[363] = "MONGOLIA";
      //NO HIT 364
      //NO HIT 365
      //NO HIT 366
      //NO HIT 367
      //NO HIT 368
      values[369] = "NEPAL";
      values[370] = "OMAN";
      //NO HIT 371
      values[372] = "PAKISTAN";
      //NO HIT 373
      //NO HIT 374
      values[375] = "PHILIPPINES";
      values[376] = "QATAR";
      //NO HIT 377
      values[378] = "SAUDI ARABIA";
      values[379] = "SEYCHELLES";
      //NO HIT 380
      values[381] = "SINGAPORE";
      values[382] = "DJIBOUTI";
      //NO HIT 383
      values[384] = "SYRIA";
      //NO HIT 385
      values[386] = "TAIWAN";
      values[387] = "THAILAND";
      //NO HIT 388
      //NO HIT 389
      values[390] = "TURKEY";
      values[391] = "UNITED ARAB EMIRATES";
      //NO HIT 392
      //NO HIT 393
      //NO HIT 394
      //NO HIT 395
      //NO HIT 396
      //NO HIT 397
      //NO HIT 398
      //NO HIT 399
      values[400] = "ALGERIA";
      values[401] = "ANGOLA";
      values[402] = "BOTSWANA";
      //NO HIT 403
      values[404] = "BURUNDI";
      //NO HIT 405
      values[406] = "CAMEROON";
      //NO HIT 407
      values[408] = "CENTRAL AFRICA";
      values[409] = "CAPE VERDE";
      values[410] = "CHAD";
      values[411] = "COMOROS";
      values[412] = "REPUBLIC OF THE CONGO";
      //NO HIT 413
      values[414] = "DEMOCRATIC REPUBLIC OF THE CONGO";
      //NO HIT 415
      values[416] = "BENIN";
      //NO HIT 417
      //NO HIT 418
      //NO HIT 419
      values[420] = "GABON";
      //NO HIT 421
      values[422] = "THE GAMBIA";
      //NO HIT 423
      values[424] = "GHANA";
      //NO HIT 425
      //NO HIT 426
      //NO HIT 427
      values[428] = "COTE D'IVOIRE";
      //NO HIT 429
      values[430] = "KENYA";
      //NO HIT 431
      values[432] = "LESOTHO";
      //NO HIT 433
      values[434] = "LIBERIA";
      //NO HIT 435
      values[436] = "LIBYA";
      //NO HIT 437
      values[438] = "MADAGASCAR";
      //NO HIT 439
      values[440] = "MALAWI";
      //NO HIT 441
      values[442] = "MALI";
      //NO HIT 443
      values[444] = "MAURITANIA";
      //NO HIT 445
      values[446] = "MOROCCO";
      //NO HIT 448
      //NO HIT 449
      values[450] = "NIGERIA";
      //NO HIT 451
      values[452] = "ZIMBABWE";
      values[453] = "REUNION I.";
      values[454] = "RWANDA";
      //NO HIT 455
      values[456] = "SENEGAL";
      //NO HIT 457
      values[458] = "SIERRA LEONE";
      // Indexes 459, 461, 463, 467 and 469 are skipped with no marker, so those slots stay null.
      values[460] = "ROTUMA I.";
      values[462] = "REPUBLIC OF SOUTH AFRICA";
      values[464] = "NAMIBIA";
      //NO HIT 465
      values[466] = "SUDAN";
      values[468] = "KINGDOM OF ESWATINI";
      values[470] = "TANZANIA";
      //NO HIT 471
      //NO HIT 472
      //NO HIT 473
      values[474] = "TUNISIA";
      //NO HIT 475
      //NO HIT 476
      //NO HIT 477
      values[478] = "EGYPT";
      // Indexes 479, 486, 487, 491, 494 to 496, 498 and 500 are also skipped without markers and
      // stay null.
      values[480] = "BURKINA FASO";
      //NO HIT 481
      values[482] = "ZAMBIA";
      values[483] = "TOGO";
      //NO HIT 484
      values[485] = "CENTRE AFRICAN REP.";
      values[488] = "WALVIS BAY";
      values[489] = "CONWAY REEF";
      values[490] = "BANABA I. (OCEAN I.)";
      values[492] = "YEMEN";
      values[493] = "PENGUIN IS.";
      values[497] = "CROATIA";
      values[499] = "SLOVENIA";
      values[501] = "BOSNIA-HERZEGOVINA";
      values[502] = "NORTH MACEDONIA (REPUBLIC OF)";
      values[503] = "CZECH REPUBLIC";
      values[504] = "SLOVAK REPUBLIC";
      values[505] = "PRATAS I.";
      values[506] = "SCARBOROUGH REEF";
      values[507] = "TEMOTU PROVINCE";
      values[508] = "AUSTRAL I.";
      values[509] = "MARQUESAS IS.";
      values[510] = "PALESTINE";
      values[511] = "TIMOR-LESTE";
      values[512] = "CHESTERFIELD IS.";
      values[513] = "DUCIE I.";
      values[514] = "MONTENEGRO";
      values[515] = "SWAINS I.";
      values[516] = "SAINT BARTHELEMY";
      values[517] = "CURACAO";
      values[518] = "SINT MAARTEN";
      values[519] = "SABA & ST. EUSTATIUS";
      values[520] = "BONAIRE";
      values[521] = "SOUTH SUDAN (REPUBLIC OF)";
      // This is the highest index assigned, equal to AdifDxcc.MaxDxcc, which sets the array
      // length.
      values[522] = "REPUBLIC OF KOSOVO";

      // The capacity is an upper bound, since null gaps are skipped and the list ends up shorter
      // than values.
      List<string> original = new List<string>(values.Length);
      foreach(string value in values) {
        // Unassigned slots are null, and this test keeps them out of the combo list.
        if(value != null && value != string.Empty) {
          // RemoveEmptyEntries drops the empty pieces that runs of spaces would create, so every
          // word has at least one character and Join puts back single spaces.
          string[] r = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
          for(int i = 0; i < r.Length; i++) {
            // Indexing [0] is safe because no word is empty. For example "GUINEA-BISSAU" becomes
            // "Guinea-bissau" and "ST. KITTS & NEVIS" becomes "St. Kitts & Nevis".
            r[i] = r[i][0].ToString() + r[i].Substring(1).ToLower();
          }
          original.Add(string.Join(" ", r));
        }
      }
      // Built once here. Later calls return this same array because values is no longer null.
      comboValues = original.ToArray();
    }

    /// <summary>
    /// Returns the stored uppercase name for an entity number, loading the table on first use.
    /// </summary>
    public static string StringToDb(int value) {
      if(values == null) LoadValues();
      // Negative numbers (including AdifDxcc.UnknownDxcc) and numbers above 522 give an empty
      // string. An in-range gap such as 73 returns null, while 291 returns "UNITED STATES OF
      // AMERICA".
      return value >= 0 && value < values.Length ? values[value] : string.Empty;
    }

    /// <summary>
    /// Returns the combo names, loading the table on first use. Positions in the list do not match
    /// entity numbers.
    /// </summary>
    public static string[] GetComboList() {
      if(values == null) LoadValues();
      // Callers receive the shared array itself, so changing an element changes what every later
      // caller sees.
      return comboValues;
    }
  }
}
