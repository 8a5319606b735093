/*
 * Each table class names its file, loads into a Hashtable and parses rows.
 */
using System.Collections;

namespace JaldeLio.Table
{
	public interface ITableOperate
	{
		string GetInstanceFile();

		bool LoadTable(Hashtable _tab);

		void SerializableTable(ArrayList valuesList, string skey, Hashtable _hash);
	}
}
