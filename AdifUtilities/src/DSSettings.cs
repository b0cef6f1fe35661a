/// <summary>
/// An empty settings holder whose nested table type has only an empty constructor.
/// </summary>
internal class DSSettings
{
    public DSSettings()
    {
    }

    private class tblFieldsDataTable
    {
        public tblFieldsDataTable()
        {
        }
    }
}
