/*
 * Event time cycle kinds; Week, value 0, is the only one.
 */
namespace NorneDor
{
    public enum EventTimeCycleType
    {
        Week,
    }
}
