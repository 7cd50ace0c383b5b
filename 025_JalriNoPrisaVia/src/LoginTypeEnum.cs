/*
 * Login choices, with None as the zero default and Token as 1.
 */
namespace JalriNo.PrisaVia
{
    public enum LoginTypeEnum
    {
        None = 0,
        Token = 1
    }
}
