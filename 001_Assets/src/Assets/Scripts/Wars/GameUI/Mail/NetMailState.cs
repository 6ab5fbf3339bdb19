public enum NetMailState
{
    /// <summary>
    /// Mail states; GotAtt, value 2, is the only one declared.
    /// </summary>
    GotAtt = 2,
}
