/*
 * Opens one SQL Server connection when the object is built and runs SQL text over it, returning a
 * reader, a bindable table view, or nothing. Every call replaces the shared command, reader and
 * adapter fields, so each method only keeps the most recent one.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Configuration;

namespace B2Bsite
{
	/// <summary>
	/// Summary description for DBconnection.
	///  连接数据库实类
	/// </summary>
	public class DBConnection
	{
		private SqlConnection conn;
		private SqlCommand cmd;
		private SqlDataReader dr;
		private SqlDataAdapter da; 		
		public string strSqlConn;
		/// <summary>
		/// 构造函数(读取数据库连接字符串)
		/// </summary>
		public DBConnection()
		{
			// Takes the connection string from the ConnStr app setting and opens it at once, so a
			// connection failure throws from the constructor.
			conn=new SqlConnection(ConfigurationSettings.AppSettings["ConnStr"]);
			conn.Open();
		}

		public DBConnection(string cstr)
		{
			conn=new SqlConnection(cstr);
			conn.Open();
		}

		public SqlDataReader ExecuteReader(string sql)
		{
			cmd=new SqlCommand(sql,conn);
			dr=cmd.ExecuteReader();
			return dr;
		}

		/// <summary>
		/// Runs sql with its parameters. Closing the reader also closes the connection.
		/// </summary>
		public SqlDataReader ExecuteReader(string sql,params SqlParameter[] parameters)
		{
			cmd=new SqlCommand(sql,conn);
			cmd.Parameters.AddRange(parameters);
			dr=cmd.ExecuteReader(CommandBehavior.CloseConnection);
			return dr;
		}

		public void ExecuteNonQuery(string sql)
		{
			cmd=new SqlCommand(sql,conn);

			cmd.ExecuteNonQuery();
		}

		public void Updata(string sql)
		{
			cmd=new SqlCommand(sql,conn);
			cmd.ExecuteNonQuery();
		}

		public System.Collections.ICollection CreateSource(string sql)
		{
			da=new SqlDataAdapter(sql,conn);
			DataSet ds=new DataSet();
			da.Fill(ds,"mytable");
			// Fills a new DataSet under the table name mytable and returns that table's default
			// view, which can be bound as a collection.
			return ds.Tables["mytable"].DefaultView;
		}
	}
}
