using System.IO;
using Ixlelin.Framework.Util;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
	/// <summary>Each test starts on a new database made from the shipped .sql files, signed in as DEMO/ADMIN.</summary>
	public abstract class Db {
		protected readonly string DbName = ZZGeneral.DbName();

		protected Db() {
			File.Delete(DbName);
			string cRoot = Path.GetFullPath(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
			Sql(File.ReadAllText(cRoot + "/stubs/framework.sql") + File.ReadAllText(cRoot + "/src/UID02120A.sql") + File.ReadAllText(cRoot + "/stubs/signin.sql")
				+ "INSERT INTO CTRYTBM VALUES ('TW'); INSERT INTO PORTBLM VALUES ('KHH');"
				+ "INSERT INTO DELYTBM (DELY_CODE, DELY_NAME01, DELY_ADR01, CTRY_CODE) VALUES ('A01', 'Alpha', 'Harbour Rd', 'TW'), ('B02', 'Beta', '', ''), ('C03', 'Gamma', '', '');");
		}

		/// <summary>Runs the statements and gives the first value a query returns.</summary>
		protected string Sql(string cSql) {
			using (SqliteConnection objConnection = new SqliteConnection("Data Source=" + DbName)) {
				objConnection.Open();
				using (SqliteCommand objCommand = objConnection.CreateCommand()) {
					objCommand.CommandText = cSql;
					return System.Convert.ToString(objCommand.ExecuteScalar());
				}
			}
		}
	}
}
