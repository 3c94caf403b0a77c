// Stands in for the maker's data layer (Dot.StreamObject): entities mapped by [AttributeMapping]
// onto SQLite tables through Mono.Data.Sqlite. Every value is bound as a parameter.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;

namespace Dot.StreamObject {

	[AttributeUsage(AttributeTargets.Property)]
	public class AttributeMapping : Attribute {
		public string TableName { get; set; }
		public string ColumnName { get; set; }
		public string Name { get; set; }
	}

	public class EntityObject {
		public bool Verified { get; set; }
	}

	public class CriteriaRetrieve {
		internal Type EntityType;
		internal Condition Root;
		internal List<string> Orders = new List<string>();

		public CriteriaRetrieve(Type objType) {
			EntityType = objType;
			Root = new Condition(objType);
		}

		/// <summary>0 takes every row.</summary>
		public int Top { get; set; }

		public Condition NewCondition() {
			return Root = new Condition(EntityType);
		}

		public void OrderBy(string cColumn, bool bAsc) {
			Orders.Add(StreamContext.Column(EntityType, cColumn) + (bAsc ? " ASC" : " DESC"));
		}
	}

	/// <summary>
	/// Clauses of one condition are ANDed; the conditions made by NewCondition are ORed together and
	/// that group is ANDed with this one.
	/// </summary>
	public class Condition {
		internal Type EntityType;
		private List<string> _Clauses = new List<string>();
		private List<object> _Values = new List<object>();
		private List<Condition> _Conditions = new List<Condition>();

		internal Condition(Type objType) {
			EntityType = objType;
		}

		public void Equals(string cColumn, object objValue) {
			Add(cColumn, "{0} = {1}", objValue);
		}

		public void GreaterThan(string cColumn, object objValue) {
			Add(cColumn, "{0} > {1}", objValue);
		}

		public void LessThan(string cColumn, object objValue) {
			Add(cColumn, "{0} < {1}", objValue);
		}

		/// <summary>The column holds the text; an empty column name adds nothing.</summary>
		public void Expression(string cColumn, string cText) {
			if (cColumn != "") Add(cColumn, "{0} LIKE {1}", "%" + cText + "%");
		}

		public Condition NewCondition() {
			Condition objCondition = new Condition(EntityType);
			_Conditions.Add(objCondition);
			return objCondition;
		}

		/// <summary>format: {0} is the column, {1} the parameter.</summary>
		internal void Add(string cColumn, string cFormat, object objValue) {
			_Clauses.Add(string.Format(cFormat, StreamContext.Column(EntityType, cColumn), "{0}"));
			_Values.Add(objValue);
		}

		internal string Sql(List<object> objValues) {
			List<string> cParts = new List<string>();
			for (int i = 0; i < _Clauses.Count; i++) {
				cParts.Add(string.Format(_Clauses[i], "@p" + objValues.Count));
				objValues.Add(_Values[i]);
			}
			List<string> cAny = _Conditions.Select(o => o.Sql(objValues)).Where(s => s != "").ToList();
			if (cAny.Count > 0) cParts.Add("(" + string.Join(" OR ", cAny) + ")");
			return cParts.Count == 0 ? "" : "(" + string.Join(" AND ", cParts) + ")";
		}
	}

	public class StreamContext {
		private string _DbName;
		private SqliteConnection _Connection;
		private SqliteTransaction _Transaction;

		/// <summary>DbName is the path of the SQLite file.</summary>
		public StreamContext(string DbName) {
			_DbName = DbName;
		}

		/// <summary>Setting it true begins a transaction that Commit, RollBack or Close ends.</summary>
		public bool Writeable {
			get { return _Transaction != null; }
			set {
				if (value && _Transaction == null) {
					_Connection = _Connection ?? Connect();
					_Transaction = _Connection.BeginTransaction();
				}
			}
		}

		public void Commit() {
			if (_Transaction != null) _Transaction.Commit();
			_Transaction = null;
		}

		public void RollBack() {
			if (_Transaction != null) _Transaction.Rollback();
			_Transaction = null;
		}

		/// <summary>Drops what was not committed.</summary>
		public void Close() {
			RollBack();
			if (_Connection != null) _Connection.Dispose();
			_Connection = null;
		}

		public List<EntityObject> RetrieveEntitys(CriteriaRetrieve objCriteria) {
			return RetrieveEntitys<EntityObject>(objCriteria);
		}

		public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T : EntityObject {
			List<object> objValues = new List<object>();
			string cWhere = objCriteria.Root.Sql(objValues);
			string cSql = Select(objCriteria.EntityType) + (cWhere == "" ? "" : " WHERE " + cWhere)
				+ (objCriteria.Orders.Count == 0 ? "" : " ORDER BY " + string.Join(", ", objCriteria.Orders))
				+ (objCriteria.Top > 0 ? " LIMIT " + objCriteria.Top : "");
			return Query(cSql, objValues).Select(objRow => {
				T objEntity = (T)Activator.CreateInstance(objCriteria.EntityType);
				Fill(objEntity, objRow);
				return objEntity;
			}).ToList();
		}

		/// <summary>The first match, or null.</summary>
		public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria) {
			objCriteria.Top = 1;
			return RetrieveEntitys(objCriteria).FirstOrDefault();
		}

		/// <summary>Fills the object from the row of its key and sets Verified when there is one.</summary>
		public void RetrieveEntity(EntityObject objEntity) {
			List<object> objValues = new List<object>();
			object[] objRow = Query(Select(objEntity.GetType()) + KeyWhere(objEntity, objValues), objValues).FirstOrDefault();
			if (objRow != null) Fill(objEntity, objRow);
		}

		/// <summary>Inserts a new object, or updates a Verified one by its key.</summary>
		public void SaveChanges(EntityObject objEntity) {
			List<PropertyInfo> objProperties = Mapped(objEntity.GetType());
			List<object> objValues = objProperties.Select(p => Value(p.GetValue(objEntity))).ToList();
			List<string> cColumns = objProperties.Select(p => Quote(Mapping(p).ColumnName)).ToList();
			string cTable = Quote(Table(objEntity.GetType()));
			if (objEntity.Verified) {
				Execute("UPDATE " + cTable + " SET " + string.Join(", ", cColumns.Select((c, i) => c + " = @p" + i))
					+ KeyWhere(objEntity, objValues), objValues);
			} else {
				Execute("INSERT INTO " + cTable + " (" + string.Join(", ", cColumns) + ") VALUES ("
					+ string.Join(", ", cColumns.Select((c, i) => "@p" + i)) + ")", objValues);
			}
			objEntity.Verified = true;
		}

		public void DeleteEntity(EntityObject objEntity) {
			List<object> objValues = new List<object>();
			Execute("DELETE FROM " + Quote(Table(objEntity.GetType())) + KeyWhere(objEntity, objValues), objValues);
		}

		/// <summary>The primary key columns of a table.</summary>
		internal List<string> Keys(string cTable) {
			return Query("SELECT name FROM pragma_table_info(@p0) WHERE pk > 0 ORDER BY pk", new object[] { cTable })
				.Select(r => (string)r[0]).ToList();
		}

		/// <summary>Runs a query with @p0, @p1... bound to the values; cNames, when given, gets the column names.</summary>
		internal List<object[]> Query(string cSql, IList<object> objValues, List<string> cNames = null) {
			return Run(cSql, objValues, objCommand => {
				List<object[]> objRows = new List<object[]>();
				using (SqliteDataReader objReader = objCommand.ExecuteReader()) {
					for (int i = 0; cNames != null && i < objReader.FieldCount; i++) cNames.Add(objReader.GetName(i));
					while (objReader.Read()) {
						object[] objRow = new object[objReader.FieldCount];
						objReader.GetValues(objRow);
						objRows.Add(objRow);
					}
				}
				return objRows;
			});
		}

		internal int Execute(string cSql, IList<object> objValues) {
			return Run(cSql, objValues, objCommand => objCommand.ExecuteNonQuery());
		}

		internal static string Column(Type objType, string cColumn) {
			string cName = cColumn.Substring(cColumn.LastIndexOf('.') + 1);
			string cTable = cColumn.Contains(".") ? cColumn.Substring(0, cColumn.LastIndexOf('.')) : Table(objType);
			if (cTable != Table(objType) || !Mapped(objType).Any(p => Mapping(p).ColumnName == cName)) {
				throw new ArgumentException("Unknown column " + cColumn);
			}
			return Quote(cName);
		}

		internal static bool Maps(Type objType, string cColumn) {
			return Mapped(objType).Any(p => Mapping(p).ColumnName == cColumn);
		}

		private T Run<T>(string cSql, IList<object> objValues, Func<SqliteCommand, T> objWork) {
			SqliteConnection objConnection = _Connection ?? Connect();
			try {
				using (SqliteCommand objCommand = objConnection.CreateCommand()) {
					objCommand.Transaction = _Transaction;
					objCommand.CommandText = cSql;
					for (int i = 0; i < objValues.Count; i++) objCommand.Parameters.AddWithValue("@p" + i, objValues[i] ?? DBNull.Value);
					return objWork(objCommand);
				}
			} finally {
				if (objConnection != _Connection) objConnection.Dispose();
			}
		}

		private SqliteConnection Connect() {
			SqliteConnection objConnection = new SqliteConnection("Data Source=" + _DbName);
			objConnection.Open();
			return objConnection;
		}

		private string KeyWhere(EntityObject objEntity, List<object> objValues) {
			Type objType = objEntity.GetType();
			return " WHERE " + string.Join(" AND ", Keys(Table(objType)).Select(k => {
				objValues.Add(Value(Mapped(objType).First(p => Mapping(p).ColumnName == k).GetValue(objEntity)));
				return Quote(k) + " = @p" + (objValues.Count - 1);
			}));
		}

		private static string Select(Type objType) {
			return "SELECT " + string.Join(", ", Mapped(objType).Select(p => Quote(Mapping(p).ColumnName))) + " FROM " + Quote(Table(objType));
		}

		private static void Fill(EntityObject objEntity, object[] objRow) {
			List<PropertyInfo> objProperties = Mapped(objEntity.GetType());
			for (int i = 0; i < objProperties.Count; i++) {
				if (!(objRow[i] is DBNull)) objProperties[i].SetValue(objEntity, Convert.ChangeType(objRow[i], objProperties[i].PropertyType, CultureInfo.InvariantCulture));
			}
			objEntity.Verified = true;
		}

		/// <summary>A date never set is stored as NULL.</summary>
		private static object Value(object objValue) {
			return objValue is DateTime && (DateTime)objValue == DateTime.MinValue ? DBNull.Value : objValue;
		}

		private static List<PropertyInfo> Mapped(Type objType) {
			return objType.GetProperties().Where(p => p.IsDefined(typeof(AttributeMapping), true)).ToList();
		}

		private static AttributeMapping Mapping(PropertyInfo objProperty) {
			return (AttributeMapping)objProperty.GetCustomAttributes(typeof(AttributeMapping), true)[0];
		}

		private static string Table(Type objType) {
			return Mapping(Mapped(objType)[0]).TableName;
		}

		private static string Quote(string cName) {
			return "\"" + cName + "\"";
		}
	}

	/// <summary>The SQL of a query with the values of its @p0, @p1... parameters.</summary>
	public class QueryText {
		public string Text { get; set; }
		public List<object> Values { get; set; }
	}

	public class QueryRows {
		private StreamContext _Trans;
		private List<object[]> _Rows = new List<object[]>();
		private int _Index;

		public QueryRows(StreamContext objTrans) {
			_Trans = objTrans;
		}

		public QueryText CommandText { get; set; }

		/// <summary>0 reads every row.</summary>
		public int Top { get; set; }

		public void Open() {
			_Rows = _Trans.Query(CommandText.Text, CommandText.Values);
			if (Top > 0 && _Rows.Count > Top) _Rows.RemoveRange(Top, _Rows.Count - Top);
			_Index = 0;
		}

		public bool EOF {
			get { return _Index >= _Rows.Count; }
		}

		public object this[int i] {
			get { return _Rows[_Index][i]; }
		}

		public void MoveNext() {
			_Index++;
		}

		public void Close() {
			_Rows.Clear();
		}
	}

	public static class ZZTrace {
		public static bool IXLELIN_DEBUG_LOG;

		public static void Debug(string cFile, string cText) {
			if (IXLELIN_DEBUG_LOG) Console.Error.WriteLine(cFile + " " + cText);
		}

		public static void Error(string cFile, object objError) {
			Console.Error.WriteLine(cFile + " " + objError);
		}
	}

	public static class Util {
		public static bool IsNullOrEmpty(string cText) {
			return string.IsNullOrEmpty(cText);
		}
	}
}
