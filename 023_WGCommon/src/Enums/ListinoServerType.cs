/*
 * A two-value enum with explicit values. Goodmen is 0, so it is also the default value.
 */
namespace WGCommon.Enums
{
    public enum ListinoServerType
    {
        Goodmen = 0,
        Marno = 1
    }
}
