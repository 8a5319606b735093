public sealed class TableException : System.IO.IOException
{
    internal TableException( string message ) : base( message ) { }

    /// <summary>
    /// fort is a string.Format pattern and args fill its placeholders. A bad pattern throws
    /// FormatException instead of returning a TableException.
    /// </summary>
    internal static TableException ErrorReader( string fort , params object[] args )
    {
        string mes = string.Format( fort , args );
        return new TableException( mes );
    }
}
