/*
 * Item package kinds; Normal, value 0, is the only one.
 */
namespace NorneDor
{
    public enum ItemsPackageType
    {
        Normal,
    }
}
