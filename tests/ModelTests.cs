/*
 * Tests that drive the model directly against the freshly built database from Db. Model() sets a
 * new StreamContext, the live block DEMO and a logon id, and only then calls Initialize. Each test
 * calls one model operation, such as Retrieves, AddNew, Verify, Update, Delete, Default, Search or
 * UserDefine. It then checks the entity's Exceptions through Errors, or reads the table back with
 * Sql on a separate connection.
 */
using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Entity;
using Ixlelin.UserPanel;
using Xunit;

namespace Tests {
	/// <summary>The model UID02120AM, joined as UID02120AUI.Process joins it.</summary>
	public class ModelTests : Db {
		/// <summary>
		/// cLogon_Id defaults to ADMIN; EachDeniedRightGivesItsException passes NOBODY to get a
		/// model without rights.
		/// </summary>
		private UID02120AM Model(string cLogon_Id = "ADMIN") {
			UID02120AM _UID02120AM = new UID02120AM();
			_UID02120AM.Trans = new StreamContext(DbName);
			_UID02120AM.ZZLiveBlock = "DEMO";
			_UID02120AM.ZZLOGON_ID = cLogon_Id;
			_UID02120AM.Initialize();
			return _UID02120AM;
		}

		/// <summary>
		/// The event name travels in UDEF_CODE and the starting key in DELY_CODE; a passed model is
		/// reused, otherwise a fresh ADMIN model is built.
		/// </summary>
		private UID02120AE Retrieve(string cEvent, string cCode = "", UID02120AM _UID02120AM = null) {
			XEventArgs objArgs = new XEventArgs { UDEF_CODE = cEvent };
			return (_UID02120AM ?? Model()).Retrieves(objArgs, new UID02120AE { DELY_CODE = cCode });
		}

		private static UID02120AE New(string cCode, string cName, string cCountry = "", string cPort = "") {
			return new UID02120AE { DELY_CODE = cCode, DELY_NAME01 = cName, CTRY_CODE = cCountry, DELY_PORT = cPort };
		}

		/// <summary>
		/// Gives "" when there are no exceptions, otherwise "Name:Logistic" pairs joined by commas,
		/// e.g. "DELY_CODE:DataMiss,DELY_NAME01:DataMiss".
		/// </summary>
		private static string Errors(UID02120AE _Entity) {
			return string.Join(",", _Entity.Exceptions.Select(e => e.Name + ":" + e.Logistic));
		}

		[Fact]
		public void BrowsesByCodeInTheSettingsOrder() {
			// Seeded codes are A01, B02, C03 in ascending order, so FIRST gives A01, LAST gives
			// C03 and NEXT from B02 gives C03.
			Assert.Equal("A01", Retrieve("FIRST").DELY_CODE);
			Assert.Equal("C03", Retrieve("LAST").DELY_CODE);
			Assert.Equal("C03", Retrieve("NEXT", "B02").DELY_CODE);
			Assert.Equal("A01", Retrieve("PREV", "B02").DELY_CODE);
			// CANCEL ignores the given C03 and comes back on the first record.
			Assert.Equal("A01", Retrieve("CANCEL", "C03").DELY_CODE);
			Assert.Equal("Verified", Retrieve("ACTIVETAB", "B02").DATA_STATUS_CODE);
			Assert.Equal("Beta", Retrieve("", "B02").DELY_NAME01);
			// ZZOrderByAsc set to NO reverses browsing: FIRST becomes C03 and NEXT from B02
			// becomes A01.
			Sql("INSERT INTO ZZSETTING VALUES ('ZZOrderByAsc', 'NO')");
			Assert.Equal("C03", Retrieve("FIRST").DELY_CODE);
			Assert.Equal("A01", Retrieve("NEXT", "B02").DELY_CODE);
		}

		[Fact]
		public void PastTheEndsGivesBofEofAndBlank() {
			// Stepping beyond either end reports on DELY_CODE; an unknown code comes back
			// Unproven, and an empty table gives DataBlank.
			Assert.Equal("DELY_CODE:DataEOF", Errors(Retrieve("NEXT", "C03")));
			Assert.Equal("DELY_CODE:DataBOF", Errors(Retrieve("PREV", "A01")));
			Assert.Equal("Unproven", Retrieve("", "ZZZ").DATA_STATUS_CODE);
			Sql("DELETE FROM DELYTBM");
			Assert.Equal("DELY_CODE:DataBlank", Errors(Retrieve("LAST")));
		}

		[Fact]
		public void LookupSearchesOneColumnOrAny() {
			XEventArgs objArgs = new XEventArgs { UDEF_CODE = "LOOKUP" };
			objArgs.Data["LOOKUP_DATA"] = "harb";
			// The list starts with an empty entry; "harb" matches only A01's address "Harbour Rd",
			// so case is ignored.
			objArgs.Data["LOOKUP_COLUMN_NAME"] = ";DELYTBM.DELY_CODE;DELYTBM.DELY_NAME01;DELYTBM.DELY_ADR01";
			Assert.Equal("A01", Model().Retrieves(objArgs, new UID02120AE()).DELY_CODE);
			objArgs.Data["LOOKUP_DATA"] = "mm";
			objArgs.Data["LOOKUP_COLUMN_NAME"] = "DELYTBM.DELY_NAME01";
			Assert.Equal("C03", Model().Retrieves(objArgs, new UID02120AE()).DELY_CODE);
			// "mm" matches no code, so the entity comes back Unproven and keeps its own code B02.
			objArgs.Data["LOOKUP_COLUMN_NAME"] = "DELYTBM.DELY_CODE";
			UID02120AE _Result = Model().Retrieves(objArgs, new UID02120AE { DELY_CODE = "B02" });
			Assert.Equal("Unproven", _Result.DATA_STATUS_CODE);
			Assert.Equal("B02", _Result.DELY_CODE);
		}

		[Fact]
		public void AddNewSavesWithStampsAndTheUsersSecurityCodes() {
			// The ZADD stamp and the security code and right from this ZZDATA_AUTH row are
			// expected both on the saved row and on the returned entity.
			Sql("INSERT INTO ZZDATA_AUTH (LOGON_ID, TABLE_NAME, SECURITY_CODE1, SECURITY_RIGHT) VALUES ('ADMIN', 'DELYTBM', 'S1', 70)");
			UID02120AM _UID02120AM = Model();
			// The code "  D04 " is stored as "D04". The transaction is committed before the row is
			// read back over another connection.
			UID02120AE _Result = _UID02120AM.AddNew(New("  D04 ", "Delta", "TW", "KHH"));
			_UID02120AM.Trans.Commit();
			Assert.Equal("", Errors(_Result));
			Assert.Equal("D04|Delta|TW|KHH|ADMIN|S1|70", Sql("SELECT DELY_CODE || '|' || DELY_NAME01 || '|' || CTRY_CODE || '|' || DELY_PORT || '|' || ZADD_USER || '|' || ZSECURITY_CODE1 || '|' || ZSECURITY_RIGHT FROM DELYTBM WHERE DELY_CODE = 'D04'"));
			Assert.NotEqual("", Sql("SELECT ZADD_DATE FROM DELYTBM WHERE DELY_CODE = 'D04'"));
			Assert.Equal("ADMIN", _Result.UZADD_USER);
			Assert.Equal("S1", _Result.USECURITY_CODE1);
		}

		[Fact]
		public void VerifyRejectsMissingAndUnknownValues() {
			// Blank code and name give DataMiss; XX and NOPE are not in CTRYTBM or PORTBLM, so
			// they give DataNotFd.
			Assert.Equal("DELY_CODE:DataMiss,DELY_NAME01:DataMiss,CTRY_CODE:DataNotFd,DELY_PORT:DataNotFd", Errors(Model().AddNew(New("  ", "", "XX", "NOPE"))));
			Assert.Equal("DELY_CODE:DataExist", Errors(Model().AddNew(New("A01", "Again"))));
			// The list overload checks each entity on its own and returns results in input order;
			// nothing is written, so the count stays 3.
			List<UID02120AE> _Results = Model().Verify(new List<UID02120AE> { New("E05", "Epsilon", "TW"), New("F06", "") });
			Assert.Equal(new[] { "", "DELY_NAME01:DataMiss" }, _Results.Select(Errors));
			Assert.Equal("3", Sql("SELECT COUNT(*) FROM DELYTBM"));
		}

		[Fact]
		public void UpdateSavesWithChangeStamps() {
			// Update stamps ZCHG_USER with the logon id and fills UZCHG_DATE; a missing code gives
			// DataNotFd.
			UID02120AE _Result = Model().Update(New("B02", "Beta Two", "TW"));
			Assert.Equal("", Errors(_Result));
			Assert.Equal("Beta Two|TW|ADMIN", Sql("SELECT DELY_NAME01 || '|' || CTRY_CODE || '|' || ZCHG_USER FROM DELYTBM WHERE DELY_CODE = 'B02'"));
			Assert.NotEqual("", _Result.UZCHG_DATE);
			Assert.Equal("DELY_CODE:DataNotFd", Errors(Model().Update(New("Z99", "Nobody"))));
		}

		[Fact]
		public void DeleteRemovesTheRecord() {
			Assert.Equal("", Errors(Model().Delete(New("B02", ""))));
			Assert.Equal("A01,C03", Sql("SELECT GROUP_CONCAT(DELY_CODE) FROM DELYTBM"));
			// A second delete of the same code finds nothing.
			Assert.Equal("DELY_CODE:DataNotFd", Errors(Model().Delete(New("B02", ""))));
		}

		[Fact]
		public void DataAccessCodesHideOtherRows() {
			// ADMIN now holds S1 while A01 is marked S2, so A01 is skipped by FIRST and reported
			// not found by Delete.
			Sql("INSERT INTO ZZDATA_AUTH (LOGON_ID, TABLE_NAME, SECURITY_CODE1) VALUES ('ADMIN', 'DELYTBM', 'S1');"
				+ "UPDATE DELYTBM SET ZSECURITY_CODE1 = 'S2' WHERE DELY_CODE = 'A01'");
			Assert.Equal("B02", Retrieve("FIRST").DELY_CODE);
			Assert.Equal("DELY_CODE:DataNotFd", Errors(Model().Delete(New("A01", ""))));
			Assert.Equal("", Errors(Model().Verify(New("B02", "Beta", "TW"))));
		}

		[Fact]
		public void DefaultFillsConfiguredDefaults() {
			// Only the empty CTRY_CODE takes the ZZDEFAULT value; the typed name "Kept" survives.
			Sql("INSERT INTO ZZDEFAULT VALUES ('UID02120A', 'CTRY_CODE', 'TW')");
			List<UID02120AE> _Results = Model().Default(new List<UID02120AE> { New("", "Kept") });
			Assert.Equal("TW", _Results[0].CTRY_CODE);
			Assert.Equal("Kept", _Results[0].DELY_NAME01);
		}

		[Fact]
		public void SearchFiltersQueryRowsWithTheirKeys() {
			// T1/V1 and T2/V2 pair a column with a value. "a" in the name and "0" in the code
			// match all three rows, while V2 "B" leaves only B02. PK_DATA holds "name=value" pairs
			// separated by '|', with base64 values.
			XEventArgs objArgs = new XEventArgs { Top = 10 };
			objArgs.Data["T1"] = "DELY_NAME01";
			objArgs.Data["V1"] = "a";
			objArgs.Data["T2"] = "DELYTBM.DELY_CODE";
			objArgs.Data["V2"] = "0";
			Wxf objWxf = Model().Search(objArgs, new UID02120AE()).Wxf;
			Assert.Equal(new[] { "A01", "B02", "C03" }, objWxf.Select(r => r["DELY_CODE"]));
			objArgs.Data["V2"] = "B";
			objWxf = Model().Search(objArgs, new UID02120AE()).Wxf;
			Spliter _Spliter = new Spliter(objWxf.Single()["PK_DATA"]) { Separator = '|', Separatorb = '=', DecodeBase64 = true };
			_Spliter.Split();
			Assert.Equal("B02", _Spliter["DELY_CODE"]);
			// This adds K10 to K29, 20 rows for 23 in all; with Top 12 the search is expected to
			// return 13 rows.
			Sql("WITH RECURSIVE n(i) AS (SELECT 10 UNION ALL SELECT i + 1 FROM n WHERE i < 29) INSERT INTO DELYTBM (DELY_CODE, DELY_NAME01) SELECT 'K' || i, 'Row' FROM n");
			Assert.Equal(13, Model().Search(new XEventArgs { Top = 12 }, new UID02120AE()).Wxf.Count);
		}

		[Fact]
		public void UserDefineHandsTheEntityBack() {
			UID02120AE _Entity = New("A01", "Alpha");
			Assert.Same(_Entity, Model().UserDefine(new XEventArgs(), _Entity));
		}

		[Fact]
		public void EachDeniedRightGivesItsException() {
			// A user without rights gets one exception per operation, named by the screen code and
			// the missing right, and the table keeps its 3 rows.
			UID02120AM _UID02120AM = Model("NOBODY");
			Assert.Equal("UID02120A:NotAccessRight", Errors(Retrieve("FIRST", "", _UID02120AM)));
			Assert.Equal("UID02120A:NotAccessRight", Errors(_UID02120AM.Search(new XEventArgs(), new UID02120AE())));
			Assert.Equal("UID02120A:NotAddnewRight", Errors(_UID02120AM.AddNew(New("D04", "Delta"))));
			Assert.Equal("UID02120A:NotUpdateRight", Errors(_UID02120AM.Update(New("A01", "Alpha"))));
			Assert.Equal("UID02120A:NotDeleteRight", Errors(_UID02120AM.Delete(New("A01", ""))));
			Assert.Equal("3", Sql("SELECT COUNT(*) FROM DELYTBM"));
		}
	}
}
