/// <summary>
/// Chat channel IDs; ChatPanel shows channel 9 on every tab.
/// </summary>
public enum ChatChannelID
{
    Chat_CHANNEL9 = 9,
}
