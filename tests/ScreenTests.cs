/*
 * Tests that run the screen end to end through UID02120AHandler, one request at a time. Get builds
 * an HttpContext for a query string, runs ProcessRequest and keeps the rendered HTML in _Page.
 * Post scrapes the input fields from that page, overrides the event fields with typed values, and
 * sends them as the next Get. Each Post therefore continues from the page left by the previous
 * call, and a test must begin with Get. Field, Code, Errors and List read results back out of
 * _Page with regular expressions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Ixlelin.UserPanel;
using Xunit;

namespace Tests {
	/// <summary>The screen through the start handler, posting back the page's own fields as a browser does.</summary>
	public class ScreenTests : Db {
		/// <summary>
		/// The last rendered page; Post reads its fields, and every helper that inspects output
		/// reads it.
		/// </summary>
		private string _Page = "";

		private string Get(string cQuery) {
			StringWriter objWriter = new StringWriter();
			// The handler is given the same context that is set as HttpContext.Current, and the
			// response is written to objWriter.
			HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/UID02120A.aspx", cQuery), new HttpResponse(objWriter));
			new UID02120AHandler().ProcessRequest(HttpContext.Current);
			return _Page = objWriter.ToString();
		}

		/// <summary>Presses a button: the page's fields, the event and status it sets, and what the user typed.</summary>
		private string Post(string cEvent, string cStatus, string cOptions = "", params string[] cTyped) {
			// Only text, hidden, number and date inputs written as type, name, value in that order
			// are collected. Values are HTML-decoded so UrlEncode re-encodes them once.
			// ToDictionary throws if two inputs share a name.
			Dictionary<string, string> objFields = Regex.Matches(_Page, "<input type=\"(?:text|hidden|number|date)\" name=\"([^\"]*)\" value=\"([^\"]*)\"").Cast<Match>()
				.ToDictionary(m => m.Groups[1].Value, m => HttpUtility.HtmlDecode(m.Groups[2].Value));
			objFields["ZZEventArgs"] = cEvent;
			objFields["ZZEventStatus"] = cStatus;
			objFields["ZZEventOpts"] = cOptions;
			// Each pair splits at its first '=', so "Txt_Quick_Text=a=b" sets the value "a=b".
			foreach (string cPair in cTyped) objFields[cPair.Split('=')[0]] = cPair.Substring(cPair.IndexOf('=') + 1);
			// Fields go back as a query string, not a form body.
			return Get(string.Join("&", objFields.Select(f => f.Key + "=" + HttpUtility.UrlEncode(f.Value))));
		}

		private string Field(string cName) {
			// An absent field yields "", because a failed match's group value is empty.
			return HttpUtility.HtmlDecode(Regex.Match(_Page, "name=\"" + Regex.Escape(cName) + "\" value=\"([^\"]*)\"").Groups[1].Value);
		}

		private string Code {
			get { return Field("Txt_DELYTBM_DELY_CODE"); }
		}

		private string Errors {
			// Each error paragraph's text, joined by commas, e.g. "DELY_CODE: DataEOF DataEOF".
			get { return string.Join(",", Regex.Matches(_Page, "<p class=\"error\">([^<]*)</p>").Cast<Match>().Select(m => m.Groups[1].Value)); }
		}

		private IEnumerable<string> List {
			// Takes the first cell of each PICKUP row and appends "*" when the row has class
			// "current", e.g. "A01*".
			get { return Regex.Matches(_Page, "<tr onclick=\"Z\\('PICKUP','VIEW','[^']*'\\)\"( class=\"current\")?><td>([^<]*)").Cast<Match>().Select(m => m.Groups[2].Value + (m.Groups[1].Success ? "*" : "")); }
		}

		private void Open() {
			Get("ZZLiveBlock=DEMO");
		}

		[Fact]
		public void OpensWithCaptionsToolbarLookupListAndFirstRecord() {
			// Adds RECALC under UID02120A_FUNS and PRINT under ADVANCE; both are expected as
			// toolbar buttons.
			Sql("INSERT INTO ZZBTNS VALUES ('UID02120A_FUNS', 1, 'RECALC', 'VIEW', 'Recalculate', 'VIEW', ''), ('ADVANCE', 1, 'PRINT', 'VIEW', 'Print', 'VIEW', '')");
			Open();
			Assert.Equal("A01", Code);
			Assert.Contains("<th>Name *</th>", _Page);
			Assert.Contains("Z('NEXT','VIEW','')\">Next</button>", _Page);
			Assert.Contains("Z('RECALC','VIEW','')\">Recalculate</button>", _Page);
			Assert.Contains("Z('PRINT','VIEW','')\">Print</button>", _Page);
			Assert.Contains("name=\"Txt_Quick_Text\"", _Page);
			Assert.Equal(new[] { "A01*", "B02", "C03" }, List);
			Assert.Contains("<th>Security code 1</th>", _Page);
		}

		[Fact]
		public void OpensTheLinkedRecordOnTheFirstRequestOnly() {
			// The lnk_ value selects B02 on the first request; the following NEXT moves on to C03
			// instead of reopening B02.
			Get("ZZLiveBlock=DEMO&lnk_DELYTBM_DELY_CODE=B02");
			Assert.Equal("B02", Code);
			Post("NEXT", "VIEW");
			Assert.Equal("C03", Code);
		}

		[Fact]
		public void BrowsesToTheEnds() {
			Open();
			Post("LAST", "VIEW");
			Post("PREV", "VIEW");
			Assert.Equal("B02", Code);
			Post("NEXT", "VIEW");
			Post("NEXT", "VIEW");
			// The second NEXT at C03 raises DataEOF, and C03 stays shown.
			Assert.Equal("DELY_CODE: DataEOF DataEOF", Errors);
			Assert.Equal("C03", Code);
		}

		[Fact]
		public void LookupShowsTheFirstMatchAndFiltersTheList() {
			Open();
			// Without Txt_Quick_Field, any column is searched and the list shows only matches;
			// text matching nothing leaves C03 shown and the list empty.
			Post("LOOKUP", "VIEW", "", "Txt_Quick_Text=harb");
			Assert.Equal("A01", Code);
			Assert.Equal(new[] { "A01*" }, List);
			Post("LOOKUP", "VIEW", "", "Txt_Quick_Text=mm", "Txt_Quick_Field=DELYTBM.DELY_NAME01");
			Assert.Equal("C03", Code);
			Post("LOOKUP", "VIEW", "", "Txt_Quick_Text=nothing");
			Assert.Equal("C03", Code);
			Assert.Empty(List);
		}

		[Fact]
		public void PickupOpensTheRowsRecord() {
			Open();
			// The key is the third argument of B02's row click and goes back as ZZEventOpts.
			Post("PICKUP", "VIEW", Regex.Match(_Page, "Z\\('PICKUP','VIEW','([^']*)'\\)\"><td>B02").Groups[1].Value);
			Assert.Equal("B02", Code);
			Assert.Equal(new[] { "A01", "B02*", "C03" }, List);
		}

		[Fact]
		public void ActiveTabRestoresLookupRecordAndPage() {
			// The 20 K rows all match "k"; page 2 holds K25 to K29, the last five.
			Sql("WITH RECURSIVE n(i) AS (SELECT 10 UNION ALL SELECT i + 1 FROM n WHERE i < 29) INSERT INTO DELYTBM (DELY_CODE, DELY_NAME01) SELECT 'K' || i, 'Row' FROM n");
			Open();
			Post("LOOKUP", "VIEW", "", "Txt_Quick_Text=k");
			Post("", "VIEW", "", "Wxf_PAGE=2");
			Assert.Equal(new[] { "K25", "K26", "K27", "K28", "K29" }, List);
			// The posted blank lookup text, page 1 and C03 are expected to be ignored in favour of
			// "k", K10 and page 2.
			Post("ACTIVETAB", "VIEW", "", "Txt_Quick_Text=", "Wxf_PAGE=1", "Txt_DELYTBM_DELY_CODE=C03");
			Assert.Equal("k", Field("Txt_Quick_Text"));
			Assert.Equal("K10", Code);
			Assert.Equal("2", Field("Wxf_PAGE"));
		}

		[Fact]
		public void AddStartsFromDefaultsAndSaves() {
			Sql("INSERT INTO ZZDEFAULT VALUES ('UID02120A', 'CTRY_CODE', 'TW')");
			Open();
			// DEFAULT with ADDNEW clears the code and applies the ZZDEFAULT country; a successful
			// SAVE returns the status to VIEW.
			Post("DEFAULT", "ADDNEW");
			Assert.Equal("ADDNEW", Field("ZZVIEW_STATUS_CODE"));
			Assert.Equal("", Code);
			Assert.Equal("TW", Field("Txt_DELYTBM_CTRY_CODE"));
			Post("SAVE", "VIEW", "", "Txt_DELYTBM_DELY_CODE=D04", "Txt_DELYTBM_DELY_NAME01=Delta");
			Assert.Equal("", Errors);
			Assert.Equal("VIEW", Field("ZZVIEW_STATUS_CODE"));
			Assert.Equal("Delta|TW|ADMIN", Sql("SELECT DELY_NAME01 || '|' || CTRY_CODE || '|' || ZADD_USER FROM DELYTBM WHERE DELY_CODE = 'D04'"));
		}

		[Fact]
		public void FailedSaveKeepsTheInputAndSavesNothing() {
			Open();
			Post("DEFAULT", "ADDNEW");
			// A missing name and an unknown port keep the status at ADDNEW, redisplay the typed
			// NOPE and add no row.
			Post("SAVE", "VIEW", "", "Txt_DELYTBM_DELY_CODE=D04", "Txt_DELYTBM_DELY_PORT=NOPE");
			Assert.Equal("DELY_NAME01: DataMiss ,DELY_PORT: DataNotFd NOPE", Errors);
			Assert.Equal("ADDNEW", Field("ZZVIEW_STATUS_CODE"));
			Assert.Equal("NOPE", Field("Txt_DELYTBM_DELY_PORT"));
			Assert.Equal("3", Sql("SELECT COUNT(*) FROM DELYTBM"));
		}

		[Fact]
		public void EditSavesTheChange() {
			Open();
			Post("RETRIEVE", "UPDATE");
			Assert.Equal("UPDATE", Field("ZZVIEW_STATUS_CODE"));
			// In UPDATE status the name input is not rendered readonly.
			Assert.DoesNotContain("name=\"Txt_DELYTBM_DELY_NAME01\" value=\"Alpha\" maxlength=\"40\" readonly", _Page);
			Post("SAVE", "VIEW", "", "Txt_DELYTBM_DELY_NAME01=Alpha Two", "Txt_DELYTBM_DELY_PORT=KHH");
			Assert.Equal("Alpha Two|KHH|ADMIN", Sql("SELECT DELY_NAME01 || '|' || DELY_PORT || '|' || ZCHG_USER FROM DELYTBM WHERE DELY_CODE = 'A01'"));
		}

		[Fact]
		public void DeleteShowsTheNextRecord() {
			Get("ZZLiveBlock=DEMO&lnk_DELYTBM_DELY_CODE=B02");
			// Deleting B02 shows C03; deleting C03, the last record, then gives DataEOF and leaves
			// only A01.
			Post("DELETE", "VIEW");
			Assert.Equal("C03", Code);
			Assert.Equal(new[] { "A01", "C03*" }, List);
			Post("DELETE", "VIEW");
			Assert.Equal("DELY_CODE: DataEOF DataEOF", Errors);
			Assert.Equal("A01", Sql("SELECT GROUP_CONCAT(DELY_CODE) FROM DELYTBM"));
		}

		[Fact]
		public void CancelReturnsToTheFirstRecord() {
			Open();
			Post("DEFAULT", "ADDNEW");
			// CANCEL drops the typed code X and shows A01 in VIEW.
			Post("CANCEL", "VIEW", "", "Txt_DELYTBM_DELY_CODE=X");
			Assert.Equal("A01", Code);
			Assert.Equal("VIEW", Field("ZZVIEW_STATUS_CODE"));
		}

		[Fact]
		public void UserDefinedEventShowsTheEntityWithTheNewStatus() {
			Open();
			// The page keeps the typed name and the posted UPDATE status.
			Post("RECALC", "UPDATE", "opts", "Txt_DELYTBM_DELY_NAME01=Typed");
			Assert.Equal("Typed", Field("Txt_DELYTBM_DELY_NAME01"));
			Assert.Equal("UPDATE", Field("ZZVIEW_STATUS_CODE"));
		}

		[Fact]
		public void UnknownLiveBlockIsRefused() {
			// An unknown live block shows NotAccessRight, no record and no security column.
			Get("ZZLiveBlock=WRONG");
			Assert.Equal("UID02120A: NotAccessRight ", Errors);
			Assert.Equal("", Code);
			Assert.DoesNotContain("Security code 1", _Page);
		}

		[Fact]
		public void CustomFieldShowsAtItsOrdinal() {
			// Ordinal 108500 places the required date field between Address 2 and Address 3,
			// captioned with "*".
			Sql("INSERT INTO ZZCDF (UID_CODE, CDF_CODE, CDF_TP_CODE, ORDINAL, CDF_NAME01, COLUMN_NULLABLE) VALUES ('UID02120A', 'DUE', 'D', 108500, 'Due date', 'NO')");
			Open();
			Assert.Matches("Address 2</th>.*<th>Due date \\*</th><td><input type=\"date\" name=\"Txt_CDF_DUE\".*Address 3</th>", _Page);
		}

		[Fact]
		public void FailureInProcessIsRolledBackAndThePageStillRenders() {
			Open();
			// An unknown lookup column still renders a complete page and keeps A01.
			Post("LOOKUP", "VIEW", "", "Txt_Quick_Text=a", "Txt_Quick_Field=DELYTBM.NO_SUCH_COLUMN");
			Assert.Equal("A01", Code);
			Assert.Contains("</html>", _Page);
		}
	}
}
