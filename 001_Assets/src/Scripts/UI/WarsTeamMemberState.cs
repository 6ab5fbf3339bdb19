/*
 * Team member states; only Ready, value 1, is declared.
 */
namespace NorneDor
{
    public enum WarsTeamMemberState
    {
        Ready = 1,
    }
}
