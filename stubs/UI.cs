// Stands in for the maker's web controls (Ixlelin.Framework.UI): a plain HTML renderer of one page
// that posts back to itself. Buttons set the status fields through the small script Z(event, status, options).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI {

	public class AComponent {
		public string Name { get; set; } = "";
		public string Caption { get; set; } = "";
		public string Text { get; set; } = "";
		/// <summary>The window statuses, ',' listed, in which the field is editable; HIDDEN hides it.</summary>
		public string STATUS_CODE { get; set; } = "";
		public string OnBlurEvents { get; set; }
		public string UGET_CODE { get; set; }
		public int Length { get; set; }
		public int Height { get; set; }
		public int Decimal_Point { get; set; }
		public int COLSPAN { get; set; }
		public int ROWSPAN { get; set; }
		public int Index { get; set; }
		public bool Compulsory { get; set; }
		public bool NEW_LINE { get; set; }
		public bool NEW_CELL { get; set; }
		public bool LINE_REVEAL { get; set; }

		/// <summary>A read-only field is still posted, so every request reads every box.</summary>
		internal virtual string Html(bool bEdit) {
			return Input(InputType) + (Length > 0 ? " maxlength=\"" + Length + "\"" : "") + (bEdit ? "" : " readonly") + ">";
		}

		protected virtual string InputType {
			get { return "text"; }
		}

		internal string Input(string cType) {
			return "<input type=\"" + cType + "\" name=\"" + Name + "\" value=\"" + HttpUtility.HtmlAttributeEncode(Text) + "\"";
		}
	}

	public class WebTextBox : AComponent {
		public WebBrowser Browser { get; set; }
	}

	public class WebDateBox : AComponent {
		protected override string InputType {
			get { return "date"; }
		}
	}

	public class WebFloatBox : AComponent {
		protected override string InputType {
			get { return "number"; }
		}
	}

	public class WebCheckBox : AComponent {
		internal override string Html(bool bEdit) {
			return "<input type=\"checkbox\" name=\"" + Name + "\" value=\"Y\"" + (Text == "Y" ? " checked" : "") + (bEdit ? "" : " onclick=\"return false\"") + ">";
		}
	}

	public class WebHideBox : AComponent { }

	/// <summary>Shows a caption and its text; it is not posted.</summary>
	public class WebCaption : AComponent {
		internal override string Html(bool bEdit) {
			return HttpUtility.HtmlEncode(Text);
		}
	}

	public class WebBrowser {
		public string UGET_CODE { get; set; }
		public string Data_Viewer { get; set; }
		public string ACTIVE_FIELD { get; set; }
	}

	public class WebBTNS : List<VContexts> { }

	public class XForm {
		internal List<AComponent> Objects = new List<AComponent>();
		private List<AComponent> _AuthObjects = new List<AComponent>();

		public string UID_CODE { get; set; }
		public string DbName { get; set; }

		public void AddObject(AComponent objComponent) {
			Objects.Add(objComponent);
		}

		public void AuthObject(AComponent objComponent) {
			_AuthObjects.Add(objComponent);
		}

		public void AddXDepend(List<VContexts> objDepends) { }

		internal void Render(HtmlTextWriter objTextWriter, string cView_Status) {
			objTextWriter.Write("<table class=\"form\"><tr>");
			foreach (AComponent o in Objects.OrderBy(x => x.Index).Concat(_AuthObjects)) {
				if (o.STATUS_CODE == "HIDDEN") {
					objTextWriter.Write(o.Input("hidden") + ">");
					continue;
				}
				if (o.NEW_LINE) objTextWriter.Write("</tr><tr>");
				objTextWriter.Write("<th>" + HttpUtility.HtmlEncode(o.Caption) + (o.Compulsory ? " *" : "") + "</th><td>"
					+ o.Html(o.STATUS_CODE.Split(',').Contains(cView_Status)) + "</td>");
			}
			objTextWriter.Write("</tr></table>");
		}
	}

	/// <summary>Values kept per panel; they travel in the page and come back on the next post.</summary>
	public class WebPanels {
		private Dictionary<string, VContexts> _Panels = new Dictionary<string, VContexts>();

		public string this[string cPanel, string cName] {
			get { return _Panels.ContainsKey(cPanel) ? _Panels[cPanel][cName] : ""; }
			set {
				if (!_Panels.ContainsKey(cPanel)) _Panels[cPanel] = new VContexts();
				_Panels[cPanel][cName] = value;
			}
		}

		public VContexts getVContexts(string cPanel, string cName) {
			VContexts objValues = new VContexts();
			NameValueCollection objPairs = HttpUtility.ParseQueryString(this[cPanel, cName]);
			foreach (string cKey in objPairs.AllKeys.Where(k => k != null)) objValues[cKey] = objPairs[cKey];
			return objValues;
		}

		public void setValue(string cPanel, string cName, VContexts objValues) {
			this[cPanel, cName] = string.Join("&", objValues.Select(v => HttpUtility.UrlEncode(v.Key) + "=" + HttpUtility.UrlEncode(v.Value)));
		}

		internal void OnInit(NameValueCollection objPosted) {
			foreach (string cKey in objPosted.AllKeys.Where(k => k != null && k.StartsWith("ZZPanel."))) {
				string[] cParts = cKey.Split(new[] { '.' }, 3);
				this[cParts[1], cParts[2]] = objPosted[cKey];
			}
		}

		internal void Render(HtmlTextWriter objTextWriter) {
			foreach (KeyValuePair<string, VContexts> objPanel in _Panels) {
				// A tab shows its panel and the title values (keys that start with X); choosing it restores the panel.
				objTextWriter.Write(Window.Button("ACTIVETAB", "VIEW", "", objPanel.Key + " " + string.Join(" ", objPanel.Value.Where(v => v.Key.StartsWith("X")).Select(v => v.Value))));
				foreach (KeyValuePair<string, string> objValue in objPanel.Value) {
					objTextWriter.Write(Window.Hidden("ZZPanel." + objPanel.Key + "." + objValue.Key, objValue.Value));
				}
			}
		}
	}

	/// <summary>The page's status fields; a missing one reads as "".</summary>
	public class XStatus : VContexts {
		public void OnInit(HttpContext objHttpContext) {
			NameValueCollection objPosted = ZZGeneral.Posted(objHttpContext.Request);
			foreach (string cName in new[] { "ZZEventArgs", "ZZEventOpts", "ZZEventStatus", "ZZEventStage", "ZZLiveBlock", "LOGON_LANG", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "IsPostBack" }) {
				this[cName] = objPosted[cName] ?? "";
			}
		}
	}

	public class WebOption {
		private List<KeyValuePair<string, string>> _Items = new List<KeyValuePair<string, string>>();
		private string _Text;

		public string Name { get; set; }
		public string STATUS_CODE { get; set; }
		public string VIEW_STATUS_CODE { get; set; }

		public void Add(string cKey, string cCaption) {
			_Items.Add(new KeyValuePair<string, string>(cKey, cCaption));
		}

		/// <summary>The first key until one is posted or set.</summary>
		public string Text {
			get { return _Text ?? (_Items.Count > 0 ? _Items[0].Key : ""); }
			set { _Text = value; }
		}

		internal string Html() {
			if (STATUS_CODE == "HIDDEN") return Window.Hidden(Name, Text);
			return "<select name=\"" + Name + "\">" + string.Concat(_Items.Select(i => "<option value=\"" + HttpUtility.HtmlAttributeEncode(i.Key) + "\""
				+ (i.Key == Text ? " selected" : "") + ">" + HttpUtility.HtmlEncode(i.Value) + "</option>")) + "</select>";
		}
	}

	public class WebLookup {
		public string UGET_CODE { get; set; }
		public StreamContext Trans { get; set; }
		public string DbName { get; set; }
		public WebOption XWebOption { get; set; }
		public string Text { get; set; } = "";
	}

	/// <summary>The list of a query, PageSize rows a page; each row picks its record, the Pointer_Value row is marked.</summary>
	public class WebCellsPanel {
		private List<string[]> _Clauses = new List<string[]>();
		private Wxf _Wxf = new Wxf();

		public string ZZMUKI_EDITION { get; set; }
		public string Name { get; set; } = "";
		public string UID_CODE { get; set; }
		public string USQL_CODE { get; set; } = "";
		public string STATUS_CODE { get; set; }
		public bool IsRender { get; set; }
		public string DbName { get; set; }
		public int PageSize { get; set; }
		public bool WxfLook_Up { get; set; }
		public StreamContext Trans { get; set; }
		public string VIEW_STATUS_CODE { get; set; }
		public string VIEW_STAGEU_CODE { get; set; }
		public string ZZEventArgs { get; set; }
		public string Pointer_Value { get; set; }
		/// <summary>The list's own state, e.g. its PAGE.</summary>
		public VContexts VIEW_STATUS { get; set; } = new VContexts();

		public void OnInit(HttpContext objHttpContext) {
			string cPage = ZZGeneral.Posted(objHttpContext.Request)[Name + "_PAGE"];
			if (cPage != null) VIEW_STATUS["PAGE"] = cPage;
		}

		public void AddXWhereClause(string cKind, string cColumns, string cText) {
			_Clauses.Add(new[] { cKind, cColumns, cText });
		}

		public void Process() {
			ZZSQLStatement oZZSQLStatement = new ZZSQLStatement();
			oZZSQLStatement.Trans = Trans;
			oZZSQLStatement.Process(USQL_CODE);
			ZZQLite oZZQLite = oZZSQLStatement.oZZQLite;
			foreach (string[] cClause in _Clauses) oZZQLite.AddXWhereClause(cClause[0], cClause[1], cClause[2]);
			oZZQLite.Make();
			QueryRows oQueryRows = new QueryRows(Trans);
			oQueryRows.CommandText = oZZQLite.SQLStatement;
			oQueryRows.Open();
			ZZCOLUMN oZzColumn = new ZZCOLUMN();
			oZzColumn.Trans = Trans;
			List<AttributeMapping> objMappings = oZZQLite.AttributeMappings;
			List<bool> bKeys = objMappings.Select(m => { oZzColumn.getDefault(m.TableName, m.ColumnName); return oZzColumn.PK_COLUMN_BIT; }).ToList();
			_Wxf = new Wxf();
			objMappings.ForEach(_Wxf.XDeclare);
			for (; !oQueryRows.EOF; oQueryRows.MoveNext()) {
				_Wxf.AddNew();
				List<string> cKeys = new List<string>();
				for (int i = 0; i < objMappings.Count; i++) {
					_Wxf[objMappings[i].Name] = oQueryRows[i];
					if (bKeys[i]) cKeys.Add(ZZGeneral.Base64Encoder(objMappings[i].ColumnName + "=" + oQueryRows[i]));
				}
				_Wxf.PK_DATA = string.Join("|", cKeys);
				_Wxf.Update();
			}
			oQueryRows.Close();
		}

		internal void Render(HtmlTextWriter objTextWriter) {
			int iPages = Math.Max(1, (_Wxf.Count + PageSize - 1) / PageSize);
			int iPage = Math.Min(Math.Max(1, VIEW_STATUS.getInteger("PAGE")), iPages);
			VIEW_STATUS["PAGE"] = iPage.ToString();
			objTextWriter.Write("<table class=\"list\"><tr>" + string.Concat(_Wxf.Columns.Select(c => "<th>" + c + "</th>")) + "</tr>");
			foreach (VContexts objRow in _Wxf.Skip((iPage - 1) * PageSize).Take(PageSize)) {
				objTextWriter.Write("<tr onclick=\"Z('PICKUP','VIEW','" + objRow["PK_DATA"] + "')\"" + (objRow["PK_DATA"] == Pointer_Value ? " class=\"current\"" : "") + ">"
					+ string.Concat(_Wxf.Columns.Select(c => "<td>" + HttpUtility.HtmlEncode(objRow[c]) + "</td>")) + "</tr>");
			}
			objTextWriter.Write("</table>" + Window.Hidden(Name + "_PAGE", iPage.ToString()));
			for (int i = 1; i <= iPages; i++) {
				objTextWriter.Write(i == iPage ? " " + i + " " : "<button type=\"button\" onclick=\"document.forms[0]." + Name + "_PAGE.value=" + i + ";Z('','VIEW','')\">" + i + "</button>");
			}
		}
	}

	public class Window {
		private WebPanels _Panels = new WebPanels();
		private WebLookup _Lookup;
		private XForm _Form;
		private WebCellsPanel _List;
		private WebBTNS _Buttons = new WebBTNS();

		public StreamContext Trans { get; set; }
		public string ZZLiveBlock { get; set; }
		public string LOGON_LANG { get; set; }
		public string DbName { get; set; }
		public string VIEW_STATUS_CODE { get; set; }
		public string VIEW_STAGEU_CODE { get; set; }
		public string UID_CODE { get; set; }
		public string Template { get; set; }
		public XStatus WindowsStatus { get; set; } = new XStatus();
		public List<LogisticException> Exceptions { get; set; } = new List<LogisticException>();

		public void AddPanels(WebPanels objPanels) {
			_Panels = objPanels;
		}

		public void AddLookUp(WebLookup objLookup) {
			_Lookup = objLookup;
		}

		public void AddWebForm(XForm objForm) {
			_Form = objForm;
		}

		public void AddWxfPanel(WebCellsPanel objList) {
			_List = objList;
		}

		public void AddToolBar(WebBTNS objButtons) {
			_Buttons = objButtons;
		}

		/// <summary>Reads the posted panels, lookup, option and form; Add (DEFAULT) starts from an empty form.</summary>
		public void OnInit(HttpContext objHttpContext) {
			NameValueCollection objPosted = ZZGeneral.Posted(objHttpContext.Request);
			_Panels.OnInit(objPosted);
			_Lookup.Text = objPosted["Txt_Quick_Text"] ?? "";
			if (!string.IsNullOrEmpty(objPosted[_Lookup.XWebOption.Name])) _Lookup.XWebOption.Text = objPosted[_Lookup.XWebOption.Name];
			if (objPosted["ZZEventArgs"] == "DEFAULT") return;
			foreach (AComponent o in _Form.Objects) o.Text = objPosted[o.Name] ?? "";
		}

		public void Render(HtmlTextWriter objTextWriter) {
			string cView = string.IsNullOrEmpty(VIEW_STATUS_CODE) ? "VIEW" : VIEW_STATUS_CODE;
			objTextWriter.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + UID_CODE + "</title>"
				+ "<style>.current{background:#ffd}.error{color:#b00}th{text-align:left}</style>"
				+ "<script>function Z(a,s,o){var f=document.forms[0];f.ZZEventArgs.value=a;f.ZZEventStatus.value=s;f.ZZEventOpts.value=o;f.submit();}</script>"
				+ "</head><body><form method=\"post\">");
			foreach (LogisticException e in Exceptions) {
				objTextWriter.Write("<p class=\"error\">" + HttpUtility.HtmlEncode(e.Name + ": " + e.Logistic + " " + e.Refx) + "</p>");
			}
			objTextWriter.Write("<div class=\"toolbar\">");
			foreach (VContexts b in _Buttons.Where(b => b["VIEW_STATUS_CODE"].Split(',').Contains(cView))) {
				objTextWriter.Write(Button(b["EVENT_CODE"], b["EVENT_STATUS"], "", b["CAPTION"]));
			}
			objTextWriter.Write("</div><div class=\"lookup\">" + _Lookup.XWebOption.Html() + "<input type=\"text\" name=\"Txt_Quick_Text\" value=\""
				+ HttpUtility.HtmlAttributeEncode(_Lookup.Text) + "\">" + Button("LOOKUP", "VIEW", "", "Lookup") + "</div><div class=\"tabs\">");
			_Panels.Render(objTextWriter);
			objTextWriter.Write("</div>");
			_Form.Render(objTextWriter, cView);
			if (_List != null) _List.Render(objTextWriter);
			WindowsStatus["IsPostBack"] = "Y";
			foreach (KeyValuePair<string, string> s in WindowsStatus) {
				// The event fields are set by the button pressed, so a plain submit repeats no event.
				objTextWriter.Write(Hidden(s.Key, s.Key == "ZZEventArgs" || s.Key == "ZZEventStatus" || s.Key == "ZZEventOpts" ? "" : s.Value));
			}
			objTextWriter.Write("</form></body></html>");
		}

		internal static string Button(string cEvent, string cStatus, string cOptions, string cCaption) {
			return "<button type=\"button\" onclick=\"Z('" + cEvent + "','" + cStatus + "','" + cOptions + "')\">" + HttpUtility.HtmlEncode(cCaption) + "</button>";
		}

		internal static string Hidden(string cName, string cValue) {
			return "<input type=\"hidden\" name=\"" + HttpUtility.HtmlAttributeEncode(cName) + "\" value=\"" + HttpUtility.HtmlAttributeEncode(cValue) + "\">";
		}
	}
}
