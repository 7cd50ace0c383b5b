namespace WGCommon.Enums
{
    public enum ListinoServerType
    {
        Quavelio = 0,
        Marno = 1
    }
}
