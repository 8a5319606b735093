public sealed class TableException : System.IO.IOException
{
    internal TableException( string message ) : base( message ) { }

    /// <summary>
    /// format is a string.Format pattern and args fill its placeholders. A bad pattern throws
    /// FormatException instead of returning a TableException.
    /// </summary>
    internal static TableException ErrorReader( string format , params object[] args )
    {
        return new TableException( string.Format( format , args ) );
    }
}
