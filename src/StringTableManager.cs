/*
 * Loads XML string tables once and caches each as a Hashtable from entry name to value. GetTable
 * and GetString return null for tables that are not loaded.
 */
using System;
using System.Collections;

public class StringTable
{	
	/*============================================*/
	[Serializable]
	public class Data
	{
		public string name = null;
		public string value = null;
	}
	/*============================================*/
	
	
	public static StringTable curr;
	
	public string name = null;
	public Data[] data;
	
	/// <summary>
	/// Each new instance stores itself in curr, which is how InitTable gets hold of the instance
	/// the XML load built.
	/// </summary>
	StringTable()
	{
		curr = this;
	}
}
public class StringTableManager
{		
	private static Hashtable stringTables; 
	
	public static void InitTable(string tablename)
	{
		if(stringTables == null)
		{
			stringTables = new Hashtable();
		}
	
		if(stringTables.ContainsKey(tablename))
		{
			return;
		}

		StringTable.curr = null; // a load that fails leaves no table from an earlier load behind
		XmlManager.LoadInstanceAsXml("Data/"+tablename, typeof(StringTable));
		StringTable newStringTable = StringTable.curr;
		if( newStringTable == null )
		{
			return;
		}

		Hashtable table = new Hashtable();
		for( int i = 0; i < newStringTable.data.Length; ++i )
		{
			// Hashtable.Add throws on a repeated or null entry name, so each entry in a table
			// needs its own non-null name.
			table.Add(newStringTable.data[i].name, newStringTable.data[i].value);
		}
		
		// Stored under the name the loaded table declares, not the tablename passed in; the
		// ContainsKey check above only skips a reload when both match.
		stringTables.Add( newStringTable.name, table );
	}
	
	public static Hashtable GetTable(string tablename)
	{
		if(stringTables == null)
		{
			return null;
		}
	
		if(!stringTables.ContainsKey(tablename))
		{
			return null;
		}
		
		return ((Hashtable)stringTables[tablename]);
	}
	
	public static string GetString( string tablename, string id )
	{
		Hashtable table = StringTableManager.GetTable(tablename);
		
		if( table == null )
			return null;
		
		return (string)table[id];
	}
	
	public static void DestroyTable( string tablename )
	{
		if(stringTables == null)
		{
			return;
		}
	
		if(!stringTables.ContainsKey(tablename))
		{
			return;
		}

		((Hashtable)stringTables[tablename]).Clear();
		stringTables.Remove(tablename);
	}
}
