using System;
using System.Reflection;
using QuavaVan;

/// <summary>
/// What the program's start sets up before anything else runs: its installation folder, where the data files it ships
/// are (under the test host it would be the host's folder), and the country list, whose first call starts
/// loading it and whose second call waits for it, as the main form's Load and its later users do.
/// </summary>
internal static class ProgramStart
{
    static ProgramStart()
    {
        // Utilities' own type initializer first, or it would later set the field back to empty
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Utilities).TypeHandle);
        typeof(Utilities).GetField("installationPath", BindingFlags.NonPublic | BindingFlags.Static)
            .SetValue(null, AppDomain.CurrentDomain.BaseDirectory);
        CountryList.GetCountryList(CountryList.ListType.Cl2b, true);
        CountryList.GetCountryList(CountryList.ListType.Cl2b, true);
    }

    public static void Ensure()
    {
    }
}
