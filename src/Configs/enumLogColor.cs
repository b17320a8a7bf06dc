namespace Configs
{
    /// <summary>
    /// log colours, cast to int for LogFiles' colour switch; an error is shown red
    /// </summary>
    internal enum enumLogColor
    {
        Red,
        Blue,
        Orange,
        Silver,
        Error = Red
    }
}
