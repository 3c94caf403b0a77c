/*
 * Handles one web screen over rows of table DELYTBM, with UID02120AUI as the action and UID02120AE
 * as the record it carries. OnInit first loads request state from the view object _UID02120AV, and
 * Process then opens a writable StreamContext and hands it to the model _UID02120AM before
 * base.Process runs the requested handler inside that transaction. Each handler passes the view's
 * entity, and for retrieve and user-defined events the shared _XEventArgs, to the model. The
 * view's entity and status are replaced only when the result passes that handler's check, while
 * the result's exceptions are always copied back. Render reads the view's values and writes the
 * page.
 */
using System;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Dot.StreamObject;

using Ixlelin.Framework.Business.Action;
using Ixlelin.Framework.Entity;
using Ixlelin.Entity;
using System.Collections.Generic;

namespace Ixlelin.UserPanel {
    //主檔
    public class UID02120AUI : BaseAction {

        /// <summary>
        /// Tag passed as the first argument of every ZZTrace call in this class.
        /// </summary>
        private String ZFILE_NAME = "UID02120AC";
        private String IXLELIN_EDITION = "MIN";

        /// <summary>
        /// One instance shared by OnRetrieve and OnUserDef, so codes and Data entries set by one
        /// call stay on it for any later call on the same action object.
        /// </summary>
        private XEventArgs _XEventArgs = new XEventArgs();

        /// <summary>
        /// Model that does the real retrieve, default, update, add and delete work; it receives
        /// Trans, ZZLiveBlock and ZZLOGON_ID before any handler uses it.
        /// </summary>
        private UID02120AM _UID02120AM = new UID02120AM();
        private WebLookup objWebLookup = new WebLookup();
        private WebOption objWebOption = new WebOption();
        private WebCellsPanel oWebWxfPanel = new WebCellsPanel();
        private ZZCaptions _Captions = new ZZCaptions();

        /// <summary>
        /// Holds the screen's entity, panel store, event status and stage, and the exception list
        /// shown to the user; OnInit must run before Process because DbName comes from here.
        /// </summary>
        private UID02120AV _UID02120AV = new UID02120AV();

        #region "ZZ-00"

        public UID02120AUI() {
            ;
        }

        /// <summary>
        /// cDefined_Code picks how the search input is prepared before the model call; any other
        /// code, such as "NEXT" from OnDelete, sends the view's entity unchanged with only
        /// UDEF_CODE set.
        /// </summary>
        public override void OnRetrieve(String cDefined_Code) {

            _XEventArgs.UDEF_CODE = cDefined_Code;

            // Same reference as the view's entity, so the DELY_CODE assignments in the PICKUP and
            // ACTIVETAB branches change the view's entity before the model sees it.
            UID02120AE _UID02120AE = _UID02120AV.Entity;

            // Three cases: an empty ZZWebOption searches DELY_CODE, the marker
            // "ZZLOOKUP_ANY_COLUMN" searches every listed column, and any other value is used as
            // the column name; each case also stores lookup and column in the panel store so
            // ACTIVETAB can restore them.
            if (cDefined_Code == "LOOKUP") {
                if (_UID02120AV.ZZWebOption != "") {
                    if (_UID02120AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN") {
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02120AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02120AV.ZZWebOption;

                        _UID02120AV.ZZPanels["UID02120A", "lookup"] = _UID02120AV.ZZLookup;
                        _UID02120AV.ZZPanels["UID02120A", "column"] = _UID02120AV.ZZWebOption;
                    } else {
                        // Builds ";DELYTBM.DELY_CODE;DELYTBM.DELY_NAME01;…" with a leading
                        // semicolon, covering the same eleven columns the entity maps, in the same
                        // order.
                        String cColumn_Name = "";
                        cColumn_Name += ";DELYTBM.DELY_CODE";
                        cColumn_Name += ";DELYTBM.DELY_NAME01";
                        cColumn_Name += ";DELYTBM.DELY_ADR01";
                        cColumn_Name += ";DELYTBM.DELY_ADR02";
                        cColumn_Name += ";DELYTBM.DELY_ADR03";
                        cColumn_Name += ";DELYTBM.DELY_ADR04";
                        cColumn_Name += ";DELYTBM.DELY_CONT";
                        cColumn_Name += ";DELYTBM.DELY_FAX";
                        cColumn_Name += ";DELYTBM.CTRY_CODE";
                        cColumn_Name += ";DELYTBM.DELY_PORT";
                        cColumn_Name += ";DELYTBM.DELY_TEL";
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02120AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cColumn_Name;

                        _UID02120AV.ZZPanels["UID02120A", "lookup"] = _UID02120AV.ZZLookup;
                        // Stores the marker rather than the built list, so a restored ZZWebOption
                        // leads back into this branch and rebuilds the list.
                        _UID02120AV.ZZPanels["UID02120A", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                } else {
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02120AV.ZZLookup;
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "DELY_CODE";

                    _UID02120AV.ZZPanels["UID02120A", "lookup"] = _UID02120AV.ZZLookup;
                    // Stores the empty ZZWebOption, not "DELY_CODE", so a restore also falls back
                    // into this empty-option branch.
                    _UID02120AV.ZZPanels["UID02120A", "column"] = _UID02120AV.ZZWebOption;
                }

            } else if (cDefined_Code == "PICKUP") {
                // ZZEventOpts is split into name=value pairs on '|' and '=', with Base64 decoding
                // on; only the DELY_CODE entry is used as the key to retrieve.
                Spliter _Spliter = new Spliter(_UID02120AV.ZZEventOpts);
                _Spliter.Separator = '|';
                _Spliter.Separatorb = '=';
                _Spliter.DecodeBase64 = true;
                _Spliter.Split();

                _UID02120AE.DELY_CODE = _Spliter["DELY_CODE"];
            } else if (cDefined_Code == "ACTIVETAB") {
                // Restores lookup, column, stage, view status and key from the panel entries
                // stored under "UID02120A", so the tab shows what was last searched.
                _UID02120AV.ZZLookup = _UID02120AV.ZZPanels["UID02120A", "lookup"];
                _UID02120AV.ZZWebOption = _UID02120AV.ZZPanels["UID02120A", "column"];
                _UID02120AV.ZZEventStage = _UID02120AV.ZZPanels["UID02120A", "stage"];
                _UID02120AV.ZZWxfPanel.VIEW_STATUS = _UID02120AV.ZZPanels.getVContexts("UID02120A", "view_status");

                _UID02120AE.DELY_CODE = _UID02120AV.ZZPanels["UID02120A", "XDELY_CODE"];
            }

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
            // The model gets the event args, with UDEF_CODE and any lookup data, together with the
            // possibly updated entity, and returns a new result entity.
            UID02120AE _Result = _UID02120AM.Retrieves(_XEventArgs, _UID02120AE);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _Result.DATA_STATUS_CODE);
            foreach (LogisticException _Exception1 in _Result.Exceptions) {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions "+_Exception1.Name + " - "+_Exception1.Logistic +" - "+_Exception1.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _Result.Exceptions.Count);
            ZZTrace.Debug(ZFILE_NAME, _Result.DELY_CODE);

            // In both branches a result replaces the view's entity and promotes event status and
            // stage only when the model marked it "Verified"; any other status, including the
            // entity's default "Unproven", leaves the earlier record on screen.
            if (cDefined_Code == "LOOKUP") {
                if (_Result.DATA_STATUS_CODE == "Verified") {
                    _UID02120AV.Entity = _Result;
                    _UID02120AV.ZZVIEW_STATUS_CODE = _UID02120AV.ZZEventStatus;
                    _UID02120AV.ZZVIEW_STAGEU_CODE = _UID02120AV.ZZEventStage;
                }
            } else {
                if (_Result.DATA_STATUS_CODE == "Verified") {
                    _UID02120AV.Entity = _Result;
                    _UID02120AV.ZZVIEW_STATUS_CODE = _UID02120AV.ZZEventStatus;
                    _UID02120AV.ZZVIEW_STAGEU_CODE = _UID02120AV.ZZEventStage;
                }
            }

            // Runs whether or not the result was accepted, so the view always shows this call's
            // exceptions, and an empty list clears earlier ones.
            _UID02120AV.Exceptions = _Result.Exceptions;
        }

        /// <summary>
        /// Commits and adopts the default values only when the model reported no exceptions;
        /// otherwise nothing is committed here and Process still closes Trans in its finally block.
        /// </summary>
        public override void OnDefault() {

            UID02120AE _Result = _UID02120AM.Default(_UID02120AV.Entity);

            if (_Result.Exceptions.Count == 0) {
                Trans.Commit();
                _UID02120AV.Entity = _Result;
                _UID02120AV.ZZVIEW_STATUS_CODE = _UID02120AV.ZZEventStatus;
                _UID02120AV.ZZVIEW_STAGEU_CODE = _UID02120AV.ZZEventStage;
            }

            _UID02120AV.Exceptions = _Result.Exceptions;
        }

        /// <summary>
        /// Success here means zero exceptions, not a "Verified" status as in OnRetrieve; the trace
        /// lines log status and each exception before that check.
        /// </summary>
        public override void OnUpdate() {

            UID02120AE _Result = _UID02120AM.Update(_UID02120AV.Entity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _Result.DATA_STATUS_CODE);
            foreach (LogisticException _Exception1 in _Result.Exceptions) {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + _Exception1.Name + " - " + _Exception1.Logistic + " - " + _Exception1.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _Result.Exceptions.Count);
            if (_Result.Exceptions.Count == 0) {
                Trans.Commit();
                _UID02120AV.Entity = _Result;
                _UID02120AV.ZZVIEW_STATUS_CODE = _UID02120AV.ZZEventStatus;
                _UID02120AV.ZZVIEW_STAGEU_CODE = _UID02120AV.ZZEventStage;
            }

            _UID02120AV.Exceptions = _Result.Exceptions;
        }

        /// <summary>
        /// Same flow as OnUpdate, with the model's AddNew in place of Update.
        /// </summary>
        public override void OnAddNew() {

            UID02120AE _Result = _UID02120AM.AddNew(_UID02120AV.Entity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _Result.DATA_STATUS_CODE);
            foreach (LogisticException _Exception1 in _Result.Exceptions) {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + _Exception1.Name + " - " + _Exception1.Logistic + " - " + _Exception1.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _Result.Exceptions.Count);
            if (_Result.Exceptions.Count == 0) {
                Trans.Commit();
                _UID02120AV.Entity = _Result;
                _UID02120AV.ZZVIEW_STATUS_CODE = _UID02120AV.ZZEventStatus;
                _UID02120AV.ZZVIEW_STAGEU_CODE = _UID02120AV.ZZEventStage;
            }

            _UID02120AV.Exceptions = _Result.Exceptions;
        }

        /// <summary>
        /// After a clean delete the transaction is committed first, and only then is
        /// OnRetrieve("NEXT") called to load another record into the view.
        /// </summary>
        public override void OnDelete() {

            UID02120AE _Result = _UID02120AM.Delete(_UID02120AV.Entity);
            if (_Result.Exceptions.Count == 0) {
                Trans.Commit();
                // "NEXT" matches no branch in OnRetrieve, so the deleted entity goes to the model
                // as is; the view entity changes only if that result is "Verified".
                OnRetrieve("NEXT");
                _UID02120AV.ZZVIEW_STATUS_CODE = _UID02120AV.ZZEventStatus;
                _UID02120AV.ZZVIEW_STAGEU_CODE = _UID02120AV.ZZEventStage;
            }

            // Overwrites the exceptions OnRetrieve just set, so the view ends with the delete's
            // exceptions, which are empty on success.
            _UID02120AV.Exceptions = _Result.Exceptions;
        }

        /// <summary>
        /// Fills the shared event args with action, defined code, current view status and a sender
        /// of "UID02120A"; unlike the other write handlers it calls no Trans.Commit.
        /// </summary>
        public override void OnUserDef(String cAction_Code, String cDefined_Code) {

            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
            _XEventArgs.STATUS_CODE = _UID02120AV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID02120A";
            UID02120AE _UID02120AE = _UID02120AM.UserDefine(_XEventArgs, _UID02120AV.Entity);

            if (_UID02120AE.Exceptions.Count == 0) {
                _UID02120AV.Entity = _UID02120AE;
                _UID02120AV.ZZVIEW_STATUS_CODE = _UID02120AV.ZZEventStatus;
                _UID02120AV.ZZVIEW_STAGEU_CODE = _UID02120AV.ZZEventStage;
                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }

            _UID02120AV.Exceptions = _UID02120AE.Exceptions;
        }

        #endregion

        /// <summary>
        /// Order matters: Trans must be created and given to the model, and the model initialised,
        /// before base.Process runs any handler that uses it.
        /// </summary>
        public override void Process() {

            try {

                Trans = new StreamContext(DbName);
                Trans.Writeable = true;

                _UID02120AM.Trans = this.Trans;
                // Passes the view's ZZLiveBlock to the model before Initialize, which runs with it
                // already set.
                _UID02120AM.ZZLiveBlock = this._UID02120AV.ZZLiveBlock;
                _UID02120AM.Initialize();

                base.Process();

                ZZTrace.Debug(ZFILE_NAME, "Process");

            } catch (LogisticException ex) {
                _UID02120AV.Exceptions.Add(ex);
				
                ZZTrace.Error(ZFILE_NAME, ex);
                try {
                    Trans.RollBack();
                } catch (Exception ex1) {
                    ZZTrace.Error(ZFILE_NAME, ex1);
                }
            } catch (Exception ex) {
                ZZTrace.Error(ZFILE_NAME, ex);
                try {
                    Trans.RollBack();
                } catch (Exception) {
                    ;
                }
            } finally {
				
                // Runs on every path, so the context is closed after commit, rollback or an
                // uncommitted handler alike.
                Trans.Close();
                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }

        }

        /// <summary>
        /// The view reads the HTTP context first; DbName, event args, view status and logon id are
        /// then copied from it, so they must follow that call, and setValue runs last.
        /// </summary>
        public override void OnInit(System.Web.HttpContext objHttpContext) {
            _UID02120AV.OnInit(objHttpContext);
            DbName = _UID02120AV.DbName;
            this.ZZEventArgs = this._UID02120AV.ZZEventArgs;
            this.ZZVIEW_STATUS_CODE = this._UID02120AV.ZZVIEW_STATUS_CODE;
            _UID02120AM.ZZLOGON_ID = _UID02120AV.ZZLOGON_ID;
            _UID02120AV.setValue();
        }

        public override void Render(System.Web.UI.HtmlTextWriter objTextWriter) {
            // Pulls the view's current values before it writes the HTML.
            _UID02120AV.getValue();

            _UID02120AV.Render(objTextWriter);
        }

    }

    //主檔
    public class UID02120AE : EntityObject {

        #region ZZ

        /// <summary>
        /// Every column field starts as an empty string, so a new entity never returns null from
        /// these properties unless a caller sets it.
        /// </summary>
        private string _DELY_CODE = "";
        private string _DELY_NAME01 = "";
        private string _DELY_ADR01 = "";
        private string _DELY_ADR02 = "";
        private string _DELY_ADR03 = "";
        private string _DELY_ADR04 = "";
        private string _DELY_CONT = "";
        private string _DELY_FAX = "";
        private string _CTRY_CODE = "";
        private string _DELY_PORT = "";
        private string _DELY_TEL = "";

        /// <summary>
        /// Each AttributeMapping ties its property to a DELYTBM column of the same name.
        /// </summary>
        [AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_CODE")]
        public string DELY_CODE {
            get { return _DELY_CODE; }
            set { _DELY_CODE = value; }
        }

        [AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_NAME01")]
        public string DELY_NAME01 {
            get { return _DELY_NAME01; }
            set { _DELY_NAME01 = value; }
        }

        [AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_ADR01")]
        public string DELY_ADR01 {
            get { return _DELY_ADR01; }
            set { _DELY_ADR01 = value; }
        }

        [AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_ADR02")]
        public string DELY_ADR02 {
            get { return _DELY_ADR02; }
            set { _DELY_ADR02 = value; }
        }

        [AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_ADR03")]
        public string DELY_ADR03 {
            get { return _DELY_ADR03; }
            set { _DELY_ADR03 = value; }
        }

        [AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_ADR04")]
        public string DELY_ADR04 {
            get { return _DELY_ADR04; }
            set { _DELY_ADR04 = value; }
        }

        [AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_CONT")]
        public string DELY_CONT {
            get { return _DELY_CONT; }
            set { _DELY_CONT = value; }
        }

        [AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_FAX")]
        public string DELY_FAX {
            get { return _DELY_FAX; }
            set { _DELY_FAX = value; }
        }

        [AttributeMapping(TableName = "DELYTBM", ColumnName = "CTRY_CODE")]
        public string CTRY_CODE {
            get { return _CTRY_CODE; }
            set { _CTRY_CODE = value; }
        }

        [AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_PORT")]
        public string DELY_PORT {
            get { return _DELY_PORT; }
            set { _DELY_PORT = value; }
        }

        [AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_TEL")]
        public string DELY_TEL {
            get { return _DELY_TEL; }
            set { _DELY_TEL = value; }
        }

        /// <summary>
        /// Public list that starts empty; every handler tests its Count or copies it to the view.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();

        #endregion ZZ

        #region XX

        private string _DATA_ATVT_CODE = "";
        /// <summary>
        /// Starts as "Unproven"; OnRetrieve accepts a model result only when this reads "Verified".
        /// </summary>
        private string _DATA_STATUS_CODE = "Unproven";
        private string _ATVT_CODE = "";
        private string _P_DATA = "";

        /// <summary>
        /// Each entity gets its own Wxf instance, which the setter can replace.
        /// </summary>
        private Wxf _Wxf = new Wxf();

        public string DATA_STATUS_CODE {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }

        public string DATA_ATVT_CODE {
            get { return _DATA_ATVT_CODE; }
            set { _DATA_ATVT_CODE = value; }
        }

        public string ATVT_CODE {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }

        public string P_DATA
        {
            get { return _P_DATA; }
            set { _P_DATA = value; }
        }

        public Wxf Wxf {
            get { return _Wxf; }
            set { _Wxf = value; }
        }

        /// <summary>
        /// Recomputed on each read as Base64 of "DELY_CODE=" plus the code; for code A01 it encodes
        /// the text "DELY_CODE=A01", the same name=value form PICKUP reads back.
        /// </summary>
        public string PK_DATA {
            get { return ZZGeneral.Base64Encoder("DELY_CODE=" + DELY_CODE); }
        }

        #endregion XX

        #region SCM-PERM

        /// <summary>
        /// Six security code slots, all empty by default, with a separate integer right below.
        /// </summary>
        private string _USECURITY_CODE1 = "";
        private string _USECURITY_CODE2 = "";
        private string _USECURITY_CODE3 = "";
        private string _USECURITY_CODE4 = "";
        private string _USECURITY_CODE5 = "";
        private string _USECURITY_CODE6 = "";
        /// <summary>
        /// Defaults to 50 for a new entity.
        /// </summary>
        private int _USECURITY_RIGHT = 50;

        /// <summary>
        /// Audit dates and users are kept as plain strings, empty until set.
        /// </summary>
        private string _UZADD_DATE = "";
        private string _UZADD_USER = "";
        private string _UZCHG_DATE = "";
        private string _UZCHG_USER = "";

        public string USECURITY_CODE1 {
            get { return _USECURITY_CODE1; }
            set { _USECURITY_CODE1 = value; }
        }

        public string USECURITY_CODE2 {
            get { return _USECURITY_CODE2; }
            set { _USECURITY_CODE2 = value; }
        }

        public string USECURITY_CODE3 {
            get { return _USECURITY_CODE3; }
            set { _USECURITY_CODE3 = value; }
        }

        public string USECURITY_CODE4 {
            get { return _USECURITY_CODE4; }
            set { _USECURITY_CODE4 = value; }
        }

        public string USECURITY_CODE5 {
            get { return _USECURITY_CODE5; }
            set { _USECURITY_CODE5 = value; }
        }

        public string USECURITY_CODE6 {
            get { return _USECURITY_CODE6; }
            set { _USECURITY_CODE6 = value; }
        }

        public int USECURITY_RIGHT {
            get { return _USECURITY_RIGHT; }
            set { _USECURITY_RIGHT = value; }
        }

        public string UZADD_DATE {
            get { return _UZADD_DATE; }
            set { _UZADD_DATE = value; }
        }

        public string UZADD_USER {
            get { return _UZADD_USER; }
            set { _UZADD_USER = value; }
        }

        public string UZCHG_DATE {
            get { return _UZCHG_DATE; }
            set { _UZCHG_DATE = value; }
        }

        public string UZCHG_USER {
            get { return _UZCHG_USER; }
            set { _UZCHG_USER = value; }
        }

        #endregion SCM-PERM

    }

}
