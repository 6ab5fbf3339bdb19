/*
 * Server error codes; one negative code is declared.
 */
namespace NorneDor
{
    public enum NFLServerError
    {
        NameStartWithBlank = -102012,
    }
}
