// Stands in for the maker's framework (Ixlelin.Framework): business helpers that read the
// configuration rows of stubs/framework.sql (rights, data access codes, settings, defaults, captions,
// custom fields, query definitions, toolbars, sign-in blocks).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework {

	public class LogisticException : Exception {
		public LogisticException(string Name, string Logistic, string Refx) : base(Name + " " + Logistic + " " + Refx) {
			this.Name = Name;
			this.Logistic = Logistic;
			this.Refx = Refx;
		}

		public string Name { get; set; }
		public string Logistic { get; set; }
		public string Refx { get; set; }
	}

	/// <summary>Named values; a missing name reads as "".</summary>
	public class VContexts : Dictionary<string, string> {
		public new string this[string cName] {
			get { string cValue; return TryGetValue(cName, out cValue) ? cValue : ""; }
			set { base[cName] = value; }
		}

		public string getValue(string cName) {
			return this[cName];
		}

		public int getInteger(string cName) {
			int iValue;
			int.TryParse(this[cName], out iValue);
			return iValue;
		}

		public bool getBoolean(string cName) {
			return this[cName] == "YES" || this[cName] == "Y";
		}

		/// <summary>The rows of a query, @p0, @p1... bound to the values.</summary>
		internal static List<VContexts> Load(StreamContext objTrans, string cSql, params object[] objValues) {
			List<string> cNames = new List<string>();
			return objTrans.Query(cSql, objValues, cNames).Select(objRow => {
				VContexts objRowValues = new VContexts();
				for (int i = 0; i < cNames.Count; i++) objRowValues[cNames[i]] = Convert.ToString(objRow[i], CultureInfo.InvariantCulture);
				return objRowValues;
			}).ToList();
		}

		/// <summary>The first row of a query, empty when there is none.</summary>
		internal static VContexts First(StreamContext objTrans, string cSql, params object[] objValues) {
			return Load(objTrans, cSql, objValues).FirstOrDefault() ?? new VContexts();
		}
	}

	public class XEventArgs {
		public string UDEF_CODE { get; set; }
		public string Events { get; set; }
		public string STATUS_CODE { get; set; }
		public string Sender { get; set; }
		public int Top { get; set; }
		public VContexts Data { get; set; } = new VContexts();
	}

	/// <summary>A small grid: the declared columns and the rows added, each with its PK_DATA.</summary>
	public class Wxf : List<VContexts> {
		private VContexts _Row = new VContexts();
		public List<string> Columns = new List<string>();

		public void XDeclareStart() {
			Columns.Clear();
		}

		public void XDeclare(AttributeMapping objAttributeMapping) {
			Columns.Add(objAttributeMapping.Name);
		}

		public void XDeclareFinal() {
		}

		public void AddNew() {
			_Row = new VContexts();
		}

		public object this[string cName] {
			get { return _Row[cName]; }
			set { _Row[cName] = Convert.ToString(value, CultureInfo.InvariantCulture); }
		}

		public string PK_DATA {
			get { return _Row["PK_DATA"]; }
			set { _Row["PK_DATA"] = value; }
		}

		public void Update() {
			Add(_Row);
		}
	}
}

namespace Ixlelin.Framework.Entity {

	/// <summary>Splits "key=value" pairs; with DecodeBase64 each pair is Base64 and decoded first.</summary>
	public class Spliter {
		private string _Text;
		private VContexts _Values = new VContexts();

		public Spliter(string cText) {
			_Text = cText ?? "";
		}

		public char Separator { get; set; } = '|';
		public char Separatorb { get; set; } = '=';
		public bool DecodeBase64 { get; set; }

		public void Split() {
			foreach (string cPart in _Text.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries)) {
				string cPair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(cPart)) : cPart;
				int i = cPair.IndexOf(Separatorb);
				if (i > 0) _Values[cPair.Substring(0, i)] = cPair.Substring(i + 1);
			}
		}

		public string this[string cName] {
			get { return _Values[cName]; }
		}
	}
}

namespace Ixlelin.Framework.Util {

	public class XConvert : Ixlelin.Framework.Business.BLogic {
		public string ToString(string cText) {
			return cText ?? "";
		}

		/// <summary>"" for a date never set.</summary>
		public string ToDateTimeString(DateTime dDate) {
			return dDate == DateTime.MinValue ? "" : dDate.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
		}
	}

	public static class ZZGeneral {
		public static string Base64Encoder(string cText) {
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
		}

		/// <summary>The current request's value, "" when absent.</summary>
		public static string XRequest(string cName) {
			return HttpContext.Current == null ? "" : Posted(HttpContext.Current.Request)[cName] ?? "";
		}

		private static string _DbName;

		/// <summary>The database file named by the DbName setting, from the application's folder; read once.</summary>
		public static string DbName() {
			return _DbName = _DbName ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["DbName"]);
		}

		/// <summary>The query string's values, with the posted form's over them.</summary>
		internal static NameValueCollection Posted(HttpRequest objRequest) {
			NameValueCollection objValues = new NameValueCollection(objRequest.QueryString);
			foreach (string cName in objRequest.Form) objValues[cName] = objRequest.Form[cName];
			return objValues;
		}
	}
}

namespace Ixlelin.Framework.Business.Action {

	public class BaseAction {
		public StreamContext Trans { get; set; }
		public string DbName { get; set; }
		public string ZZEventArgs { get; set; }
		public string ZZVIEW_STATUS_CODE { get; set; }

		public virtual void OnInit(HttpContext objHttpContext) { }
		public virtual void Render(HtmlTextWriter objTextWriter) { }
		public virtual void OnRetrieve(string cDefined_Code) { }
		public virtual void OnDefault() { }
		public virtual void OnAddNew() { }
		public virtual void OnUpdate() { }
		public virtual void OnDelete() { }
		public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { }

		/// <summary>Hands the posted event to its handler; a save goes by the view status.</summary>
		public virtual void Process() {
			switch (ZZEventArgs ?? "") {
				case "": case "FIRST": case "LAST": case "NEXT": case "PREV": case "CANCEL":
				case "LOOKUP": case "PICKUP": case "ACTIVETAB": case "RETRIEVE":
					OnRetrieve(ZZEventArgs ?? ""); break;
				case "DEFAULT": OnDefault(); break;
				case "ADDNEW": OnAddNew(); break;
				case "UPDATE": OnUpdate(); break;
				case "DELETE": OnDelete(); break;
				case "SAVE":
					if (ZZVIEW_STATUS_CODE == "ADDNEW") OnAddNew();
					else if (ZZVIEW_STATUS_CODE == "UPDATE") OnUpdate();
					break;
				default: OnUserDef(ZZEventArgs, ZZGeneral.XRequest("ZZEventOpts")); break;
			}
		}
	}
}

namespace Ixlelin.Framework.Business {

	public class BLogic {
		public StreamContext Trans { get; set; }
		public string ZZLiveBlock { get; set; } = "";
		public string ZZLOGON_ID { get; set; } = "";
	}

	public class ZZDocsPermission : BLogic {
		/// <summary>True when the user holds the right on the screen.</summary>
		public bool AccessRight(string cUID_Code, string cLogon_Id, string cRight) {
			return VContexts.Load(Trans, "SELECT 1 FROM ZZDOCS_RIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2",
				cUID_Code, cLogon_Id, cRight).Count > 0;
		}
	}

	/// <summary>A user's security codes for a table; rows whose codes differ from a code the user holds are out of reach.</summary>
	public class ZZDataPermission : BLogic {
		public string TABLE_NAME { get; set; }
		public VContexts ACCESS_AUTH { get; set; } = new VContexts();

		public void DataAccessRight() {
			ACCESS_AUTH = VContexts.First(Trans, "SELECT * FROM ZZDATA_AUTH WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", ZZLOGON_ID, TABLE_NAME);
		}

		public void AccessCondition(Condition objCondition) {
			for (int i = 1; i <= 6; i++) {
				string cCode = ACCESS_AUTH["SECURITY_CODE" + i];
				if (cCode != "" && StreamContext.Maps(objCondition.EntityType, "ZSECURITY_CODE" + i)) {
					objCondition.Add("ZSECURITY_CODE" + i, "IFNULL({0}, '') IN ('', {1})", cCode);
				}
			}
		}

		public void UpdateCondition(Condition objCondition) {
			AccessCondition(objCondition);
		}

		public void DeleteCondition(Condition objCondition) {
			AccessCondition(objCondition);
		}
	}

	public class ZZSetting : BLogic {
		/// <summary>The setting's YES/NO, the default when it is not set.</summary>
		public bool getBoolean(string cName, string cDefault) {
			List<VContexts> objRows = VContexts.Load(Trans, "SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_NAME = @p0", cName);
			return (objRows.Count > 0 ? objRows[0]["SETTING_VALUE"] : cDefault) == "YES";
		}
	}

	public class ZZDefault : BLogic {
		public string UID_CODE { get; set; }

		/// <summary>The default configured for the screen's column, else the value handed in.</summary>
		public string getDefault(string cColumn, string cValue) {
			List<VContexts> objRows = VContexts.Load(Trans, "SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, cColumn);
			return objRows.Count > 0 ? objRows[0]["DEFAULT_VALUE"] : cValue;
		}
	}

	public class ZZCOLUMN : BLogic {
		public bool PK_COLUMN_BIT { get; set; }

		public void getDefault(string cTable, string cColumn) {
			PK_COLUMN_BIT = Trans.Keys(cTable).Contains(cColumn);
		}
	}

	public class ZZHDKeyLib : BLogic { }

	public class XOption : BLogic {
		public string UID_CODE { get; set; }
	}

	/// <summary>Loads a query definition: its columns, in ORDINAL order, over one table.</summary>
	public class ZZSQLStatement : BLogic {
		public string UID_CODE { get; set; }
		/// <summary>The most rows the query returns; 0 for all.</summary>
		public int Restrict { get; set; }
		public ZZQLite oZZQLite { get; set; }

		public void Process(string cUSQL_Code) {
			oZZQLite = new ZZQLite();
			oZZQLite.Restrict = Restrict;
			foreach (VContexts objRow in VContexts.Load(Trans, "SELECT TABLE_NAME, COLUMN_NAME FROM ZZUSQL WHERE USQL_CODE = @p0 ORDER BY ORDINAL", cUSQL_Code)) {
				oZZQLite.AttributeMappings.Add(new AttributeMapping { TableName = objRow["TABLE_NAME"], ColumnName = objRow["COLUMN_NAME"], Name = objRow["COLUMN_NAME"] });
			}
		}
	}

	public class ZZQLite {
		private List<string> _Where = new List<string>();
		private List<object> _Values = new List<object>();
		internal int Restrict;

		public List<AttributeMapping> AttributeMappings { get; set; } = new List<AttributeMapping>();
		public QueryText SQLStatement { get; set; }

		/// <summary>
		/// "" filters one column, "ZZLOOKUP_ANY_COLUMN" any column of a ";A;B" list, with the text as a
		/// parameter; a column the query does not have, or an empty one, adds nothing.
		/// </summary>
		public void AddXWhereClause(string cKind, string cColumns, string cText) {
			string[] cNames = cKind == "ZZLOOKUP_ANY_COLUMN" ? cColumns.Split(';') : new[] { cColumns };
			List<string> cFound = AttributeMappings.Where(m => cNames.Contains(m.ColumnName) || cNames.Contains(m.TableName + "." + m.ColumnName))
				.Select(m => Column(m) + " LIKE @p" + _Values.Count).ToList();
			if (cFound.Count == 0) return;
			_Values.Add("%" + cText + "%");
			_Where.Add("(" + string.Join(" OR ", cFound) + ")");
		}

		public void Make() {
			SQLStatement = new QueryText {
				Text = "SELECT " + string.Join(", ", AttributeMappings.Select(Column)) + " FROM \"" + AttributeMappings[0].TableName + "\""
					+ (_Where.Count == 0 ? "" : " WHERE " + string.Join(" AND ", _Where))
					+ " ORDER BY " + Column(AttributeMappings[0]) + (Restrict > 0 ? " LIMIT " + Restrict : ""),
				Values = _Values
			};
		}

		private static string Column(AttributeMapping objAttributeMapping) {
			return "\"" + objAttributeMapping.TableName + "\".\"" + objAttributeMapping.ColumnName + "\"";
		}
	}

	/// <summary>The screen's custom fields, in ORDINAL order.</summary>
	public class ZZCDF : BLogic {
		public string UID_CODE { get; set; }
		public List<VContexts> ZZCDFS { get; set; } = new List<VContexts>();

		public void Process() {
			ZZCDFS = VContexts.Load(Trans, "SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
		}
	}

	/// <summary>Field dependencies: the stand-in configures none, so Depends stays empty.</summary>
	public class XDepend : BLogic {
		public string UID_CODE { get; set; }
		public List<VContexts> Depends { get; set; } = new List<VContexts>();

		public void Process() { }
	}

	/// <summary>The screen's tabs: its own panel.</summary>
	public class dbTab : BLogic {
		public string UID_CODE { get; set; }
		public WebPanels Panels { get; set; }

		public void Create() {
			Panels = new WebPanels();
			Panels[UID_CODE, "UID_CODE"] = UID_CODE;
		}
	}

	/// <summary>The buttons of the ';' listed toolbars that fit the data status.</summary>
	public class ZZBTNS : BLogic {
		public string BTNS_CODE { get; set; }
		public string UID_CODE { get; set; }
		public string BTN_CLASS_CODE { get; set; }
		public string DATA_STATUS_CODE { get; set; }
		public string VIEW_STAGEU_CODE { get; set; }
		public WebBTNS BTNS { get; set; }

		public void Process() {
			BTNS = new WebBTNS();
			foreach (string cCode in BTNS_CODE.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) {
				BTNS.AddRange(VContexts.Load(Trans, "SELECT * FROM ZZBTNS WHERE BTNS_CODE = @p0 AND DATA_STATUS_CODE IN ('', @p1) ORDER BY ORDINAL", cCode, DATA_STATUS_CODE));
			}
		}
	}

	public class dbToolbar : ZZBTNS {
		public WebBTNS XWebBTNS {
			get { return BTNS; }
		}
	}

	/// <summary>Stands in for the sign-in service: a live block gives its LOGON_ID and LOGON_LANG, nothing when unknown.</summary>
	public class XLiveManagement {
		private static XLiveManagement _Instance = new XLiveManagement();

		public static XLiveManagement getInstance() {
			return _Instance;
		}

		public string DbName { get; set; }

		public VContexts this[string cLiveBlock] {
			get { return VContexts.First(new StreamContext(DbName), "SELECT LOGON_ID, LOGON_LANG FROM ZZLIVE WHERE LIVE_BLOCK = @p0", cLiveBlock); }
		}
	}

	public class ZZCaptions {
		private VContexts _Captions = new VContexts();

		public string DbName { get; set; }

		public void LoadCaption() {
			foreach (VContexts objRow in VContexts.Load(new StreamContext(DbName), "SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION")) {
				_Captions[objRow["UID_CODE"] + "." + objRow["LABEL_ID"]] = objRow["CAPTION"];
			}
		}

		/// <summary>The label id itself when no caption is stored.</summary>
		public string Caption(string cUID_Code, string cLabel_Id) {
			string cCaption = _Captions[cUID_Code + "." + cLabel_Id];
			return cCaption == "" ? cLabel_Id : cCaption;
		}
	}
}
