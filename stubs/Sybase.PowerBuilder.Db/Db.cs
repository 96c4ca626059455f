// Stand-in for the database layer the library calls: the connect arguments handed to the
// engine, and the table of shared objects (connections, transactions) the engine reaches by id.
namespace Sybase.PowerBuilder.Db
{
	using System.Collections.Generic;

	/// <summary>
	/// The arguments of a connect; the engine writes SQLCode and SQLErrText back.
	/// </summary>
	public class ConnectArgs
	{
		public string DBMS = "";
		public string Database = "";
		public string LogId = "";
		public string LogPass = "";
		public string ServerName = "";
		public string UserId = "";
		public string DBPass = "";
		public string DBParm = "";
		public int SQLCode;
		public string SQLErrText = "";

		public ConnectArgs()
		{
		}
	}

	/// <summary>
	/// Registers objects under a process-wide id, so that the engine, which gets only text
	/// arguments, can reach them. The id of null is 0.
	/// </summary>
	public static class Sharing
	{
		private static readonly Dictionary<int, object> s_Objects = new Dictionary<int, object>();
		private static int s_NextId = 1;

		public static int SetSharingObject(object o)
		{
			if (o == null)
				return 0;
			lock (s_Objects)
			{
				int id = s_NextId++;
				s_Objects[id] = o;
				return id;
			}
		}

		public static object GetSharingObject(int id)
		{
			lock (s_Objects)
			{
				object o;
				return s_Objects.TryGetValue(id, out o) ? o : null;
			}
		}
	}
}

