/*
 * Signature of the row parsers that LoadTable passes to TableManager.ReaderPList.
 */
using System.Collections;

namespace JaldeLio.Table
{
	public delegate void SerializableTable(ArrayList valuesList, string skey, Hashtable _hash);
}
