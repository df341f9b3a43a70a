/*
 * Opens a SQLite database file named OpenWorldShark and provides helpers that build SQL text to
 * select, insert, update and delete. Awake chooses the file by platform. On Android and iOS it
 * copies the bundled file into persistentDataPath the first time and opens that copy; elsewhere it
 * opens the file under dataPath. The connection and the command are static, shared by every
 * instance and reused by every helper, so each call replaces the previous command text. The write
 * helpers catch exceptions, log them and return false, while the read helpers let them propagate.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System;
using System.Data;
using P31.RestKit;
using System.IO;

public class ConnectDBTest : MonoBehaviour {

	GameObject myPrefab;
	
	private static IDbConnection dbconn;
	private static IDbCommand dbcmd;

	private static string conn;

	void Awake() {
		// Closes a connection left by an earlier instance before the static field is replaced.
		if (dbconn != null)
			dbconn.Close ();
		if (Application.platform == RuntimePlatform.Android) {
			
			string database_name = "OpenWorldShark";
			string filepath = Application.persistentDataPath + "/" + database_name;
			
			// The copy is made only when no file exists, so data written to it on earlier runs is
			// kept.
			if (!File.Exists (filepath)) { // check is alrady copied the file 
				WWW loaddb = new WWW ("jar:file://" + Application.dataPath + "!/assets/" + database_name);  // this is the path to the StreamingAssets in android 
				// Spins on the calling thread until the download finishes, so Awake does not go on
				// without the bytes.
				while (!loaddb.isDone) {
				}
				// then save to Application.persistentDataPath
				File.WriteAllBytes (filepath, loaddb.bytes);
				print("Its Android PlatformFile Loaded");
			}
			
			string connection = "URI=file:" + filepath;
			dbconn = new SqliteConnection (connection);
			
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// check if file exists in Application.persistentDataPath
			conn = Application.persistentDataPath + "/" + "OpenWorldShark";
			if (!File.Exists (conn)) {
				// if it doesn't ->
				// open StreamingAssets directory and load the db -> 
				
				string loadDb = Application.dataPath + "/Raw" + "/" + "OpenWorldShark";  // this is the path to your StreamingAssets in iOS
				
				// then save to Application.persistentDataPath
				File.Copy (loadDb, conn, true);		
			}
			dbconn = new SqliteConnection ("Data Source=" + conn);		
			print("Its i Phone Model");	
		}
		else {
			conn = "URI=file:" + Application.dataPath + "/" + "OpenWorldShark";
			dbconn= (IDbConnection) new SqliteConnection(conn);
		}


		// Open and CreateCommand run on every platform; dbcmd is the command every helper reuses.
		dbconn.Open();
		dbcmd = dbconn.CreateCommand();
	}
	/// <summary>
	/// Arguments are pasted into the SQL as they are. For example, ("items", {"id","cost"}, "id=1")
	/// gives SELECT id,cost FROM items WHERE id=1, and an empty array with an empty condition gives
	/// SELECT * FROM items. The reader comes back open, and the caller must close it.
	/// </summary>
	public IDataReader fetchFromDatabase(string tablename, string [] arryofFields, string field_condition){
		string sql = null;

		if (arryofFields.Length == 0 && string.IsNullOrEmpty(field_condition)) { 
			sql = "SELECT * " + "FROM" + " " + tablename;
		} else {
			if (arryofFields.Length == 0 || string.IsNullOrEmpty (field_condition)) { 
				if (arryofFields.Length == 0) {
					sql = "SELECT * " + "FROM" + " " + tablename + " " + "WHERE" + " " + field_condition;
				}else{
					string insertText = string.Join (",", arryofFields);
					sql = "SELECT " + insertText + " " + "FROM" + " " + tablename;
				}
			} else {
				string insertText = string.Join (",", arryofFields);
				sql = "SELECT " + insertText + " " + "FROM" + " " + tablename + " " + "WHERE" + " " + field_condition;
			}
		}
		dbcmd.CommandText = sql;
		return dbcmd.ExecuteReader();
	}


	public bool insertFieldstoDatabse(string tablename, string[] arryofEntries){
		bool success = true;
		string sql= null;
		string insertString = null;
		
		try {
			
			// Values are joined as they are, so text values must arrive already quoted:
			// {"1","'a'"} gives VALUES (1,'a').
			insertString = string.Join (",", arryofEntries);

			sql = "INSERT INTO" + " " + tablename + " " + "VALUES (" + insertString + ")";

			dbcmd.CommandText = sql;

			IDbDataParameter id = dbcmd.CreateParameter();
			id.DbType = DbType.AnsiString;
			dbcmd.Parameters.Add (id);
			dbcmd.ExecuteNonQuery();
			
		}catch (Exception e){
			success = false;
			Debug.Log("Failure...!"+e);
		}
		return success;
	}

	public bool updateFieldstoDatabse(string tablename, string[] arryofFields, string field_condition){
		bool success = true;
		string sql= null;
		string insertString = null;
		
		try {
			
			// Each entry is a "column=value" pair; {"coins=5","gems=2"} with "id=1" gives UPDATE t
			// SET coins=5,gems=2 WHERE id=1.
			insertString = string.Join (",", arryofFields);
			
			sql = "UPDATE" + " " + tablename + " " + "SET" + " " + insertString + " " + "WHERE" + " " + field_condition;
			
			dbcmd.CommandText = sql;
			dbcmd.ExecuteNonQuery();
			
		}catch (Exception e){
			success = false;
			Debug.Log("Failure...!"+e);
		}
		return success;
	}
	public bool updateSingleFieldtoDatabse( string tablename, string [] arryofFields, string field_condition){
		
		bool success = true;
		string sql= null;
		string insertString = null;
		
		try {
			
			insertString = string.Join (",", arryofFields);
			
			// With no WHERE clause, every row in the table is updated.
			sql = "UPDATE" + " " + tablename + " " + "SET" + " " + insertString;
			
			dbcmd.CommandText = sql;
			dbcmd.ExecuteNonQuery();
			
		}catch (Exception e){
			success = false;
			Debug.Log("Failure...!"+e);
		}
		return success;
	}

	public bool deleteRowfromDatabase(string tablename, string field_cond){
		bool success = true;
		string sql= null;
		try {
			// Deletes every row that matches field_cond.
			sql =  "DELETE FROM " + tablename + " "+"WHERE" + " "+field_cond;
			dbcmd.CommandText = sql;
			dbcmd.ExecuteNonQuery();
		}catch (Exception e){
			success = false;
			Debug.Log("Failure...!"+e);
		}
		return success;
	}

		public void executeDatabase(){
		
		string sql = "SELECT * FROM currentItems";
		
		dbcmd.CommandText = sql;
		IDataReader reader = dbcmd.ExecuteReader();
		
		while (reader.Read())
		{
			// Reads the second column of each currentItems row as a float.
			float id = reader.GetFloat(1);
			
			print(id+"------");
		}
		reader.Close();
		reader = null;
		
	}


}
