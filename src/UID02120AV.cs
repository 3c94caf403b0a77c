/*
 * Drives a list-and-form web screen for the DELYTBM records, whose fields are a code, a name, four
 * address lines, a contact, a fax, a country code, a port and a telephone. OnInit must run first.
 * It reads the request status, opens one StreamContext that every collaborator shares, and builds
 * the panels, the column lookup, the form controls (fixed, custom-defined and permission-gated),
 * the paged list and the window. setValue copies form text into the UID02120AE entity, and
 * getValue copies it back out to the controls. Render then builds the toolbar, applies any lookup
 * filter to the list and writes the whole window out.
 */
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;


namespace Ixlelin.UserPanel {
	/// <summary>
	/// Holds per-request screen state. Every collaborator below gets its DbName and Trans inside
	/// OnInit, so no other method is meaningful before OnInit has run.
	/// </summary>
	public class UID02120AV {
		//UID02120A

		#region BASIC_PROPERTIES

		#region DEBUG
		private const string ZFILE_NAME = "UID02120AV";
		#endregion

		#region IXLELIN_EDITION
		/// <summary>
		/// Passed to the list panel as its ZZMUKI_EDITION in OnInit.
		/// </summary>
		private const string IXLELIN_EDITION = "MIN";
		#endregion

		#region XFORM
		/// <summary>
		/// Created in OnInit. It collects the fixed fields, the custom-defined fields, the hidden
		/// box and the permission captions, and is then handed to oWindow.
		/// </summary>
		private XForm oXForm;
		#endregion

		//UID02120A
		#region UNIT_OF_WORK
		private StreamContext Trans;
		#endregion

		#region WEBPANELS
		/// <summary>
		/// This starting instance is replaced in OnInit by the panels that dbTab creates. getValue
		/// and Render write their keys into whatever instance the field holds at that moment.
		/// </summary>
		private WebPanels objWebPanels = new WebPanels();
		#endregion

		/// <summary>
		/// Handed to oWindow just before it renders, so entries added by callers before Render
		/// reach the window.
		/// </summary>
		public System.Collections.Generic.List<LogisticException> Exceptions = new System.Collections.Generic.List<LogisticException>();

		#region XMAPPING
		private XEventArgs objXEventArgs = new XEventArgs();
		#endregion

		#region ZZDocsPermission
		/// <summary>
		/// Receives Trans in OnInit. Its AccessRight answer decides whether the security and audit
		/// captions join the form.
		/// </summary>
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		#endregion

		#region XStatus
		/// <summary>
		/// Request status bag, initialised from the HttpContext in OnInit. Render writes the view
		/// status and stage back into it and gives it to the window.
		/// </summary>
		private XStatus _STATUS_DATA = new XStatus();
		#endregion
		#region WebLookup
		/// <summary>
		/// Holds the lookup search text, exposed as ZZLookup. Render uses it to filter the list.
		/// </summary>
		private WebLookup _WebLookup = new WebLookup();
		#endregion
		#region WebOption
		/// <summary>
		/// Holds the list of searchable columns, and its Text is the chosen column key. Both are
		/// exposed through ZZWebOption.
		/// </summary>
		private WebOption _WebOption = new WebOption();
		#endregion
		#region Window
		/// <summary>
		/// Page container. OnInit adds panels, the lookup, the form and the list to it, and Render
		/// adds the toolbar before calling its Render.
		/// </summary>
		private Window oWindow = new Window();
		#endregion
		#region WebBTNS
		/// <summary>
		/// Render replaces this with the basic toolbar buttons and then appends the FUNS and PRINT
		/// buttons.
		/// </summary>
		private WebBTNS objWebBTNS = new WebBTNS();
		#endregion
		private string _ATVT_CODE = "";

		#region UID_CODE
		/// <summary>
		/// OnInit assigns the same value again before anything uses it.
		/// </summary>
		private string UID_CODE = "UID02120A";
		#endregion
		#region DbName
		private string _DbName = "";
		#endregion

		/// <summary>
		/// Starts as "NONE". The toolbar in Render takes its status from the entity's
		/// DATA_STATUS_CODE, not from this field.
		/// </summary>
		private string _DATA_STATUS_CODE = "NONE";
		private string _LOGON_LANG = "";

		/// <summary>
		/// These back the public string properties below. OnInit overwrites most of them from
		/// _STATUS_DATA, so values assigned before OnInit do not survive it.
		/// </summary>
		private string _ZZLiveBlock = "";
		private string _ZZEventOpts = "";
		private string _ZZVIEW_STATUS_CODE = "";
		private string _ZZVIEW_STAGEU_CODE = "";

		private string _ZZEventStatus = "";
		private string _ZZEventStage = "";
		private string _ZZEventArgs = "";
		private string _ZZLOGON_ID = "";

		#region XCONVERT
		/// <summary>
		/// Gets ZZLiveBlock and Trans in OnInit, and converts every value in setValue and getValue.
		/// </summary>
		private XConvert _Convert = new XConvert();
		#endregion

		#region ZZCaptions
		/// <summary>
		/// OnInit replaces this with a new instance that has DbName set. LoadCaption then runs on
		/// it before any Caption call.
		/// </summary>
		private ZZCaptions _Captions = new ZZCaptions();
		#endregion

		#region UID02120AE
		/// <summary>
		/// setValue fills this entity, and getValue and Render read from it. The Entity property
		/// lets a caller swap it.
		/// </summary>
		private UID02120AE _UID02120AEntity = new UID02120AE();
		#endregion

		#region WebCellsPanel
		/// <summary>
		/// The paged list, named "Wxf". It is configured in OnInit and filtered and processed in
		/// Render.
		/// </summary>
		private WebCellsPanel _WebCellsPanel = new WebCellsPanel();
		#endregion

		#region ZZCDFElect
		/// <summary>
		/// Gets every custom-defined control that OnInit builds, alongside its addition to oXForm.
		/// </summary>
		private System.Collections.Generic.List<AComponent> _ZZCDFElect = new System.Collections.Generic.List<AComponent>();
		#endregion
		#region XUNIT_OBJECT
		#region DELYTBM
		/// <summary>
		/// One text box per editable DELYTBM column. OnInit sets their names, lengths and order,
		/// and setValue and getValue move their Text.
		/// </summary>
		private WebTextBox objDELYTBM_DELY_CODE = new WebTextBox();//公文代號
		private WebTextBox objDELYTBM_DELY_NAME01 = new WebTextBox();//公文名稱
		private WebTextBox objDELYTBM_DELY_ADR01 = new WebTextBox();//地址一
		private WebTextBox objDELYTBM_DELY_ADR02 = new WebTextBox();//地址二
		private WebTextBox objDELYTBM_DELY_ADR03 = new WebTextBox();//地址三
		private WebTextBox objDELYTBM_DELY_ADR04 = new WebTextBox();//地址四
		private WebTextBox objDELYTBM_DELY_CONT = new WebTextBox();//連絡人
		private WebTextBox objDELYTBM_DELY_FAX = new WebTextBox();//公文傳真
		private WebTextBox objDELYTBM_CTRY_CODE = new WebTextBox();
		/// <summary>
		/// Pick-list browser that OnInit attaches to the country code box. The port box at 121 gets
		/// the same treatment.
		/// </summary>
		private WebBrowser objDELYTBM_CTRY_CODEBrw = new WebBrowser();

		private WebTextBox objDELYTBM_DELY_PORT = new WebTextBox();
		private WebBrowser objDELYTBM_DELY_PORTBrw = new WebBrowser();

		private WebTextBox objDELYTBM_DELY_TEL = new WebTextBox();//公文電話
		/// <summary>
		/// Read-only captions for security codes, rights, stage and add/change stamps. getValue
		/// fills them, but OnInit puts them on the form only when AccessRight allows.
		/// </summary>
		private WebCaption objDELYTBM_USECURITY_CODE1 = new WebCaption();//權限碼1
		private WebCaption objDELYTBM_USECURITY_CODE2 = new WebCaption();//權限碼2
		private WebCaption objDELYTBM_USECURITY_CODE3 = new WebCaption();//權限碼3
		private WebCaption objDELYTBM_USECURITY_CODE4 = new WebCaption();//權限碼4
		private WebCaption objDELYTBM_USECURITY_CODE5 = new WebCaption();//權限碼5
		private WebCaption objDELYTBM_USECURITY_CODE6 = new WebCaption();//權限碼6
		private WebCaption objDELYTBM_UZADD_DATE = new WebCaption();//ADDATE
		private WebCaption objDELYTBM_UZADD_USER = new WebCaption();//ADDUSER
		private WebCaption objDELYTBM_UZCHG_DATE = new WebCaption();//CHGDATE
		private WebCaption objDELYTBM_UZCHG_USER = new WebCaption();//CHGUSER
		private WebCaption objDELYTBM_USECURITY_RIGHT = new WebCaption();//權限
		private WebCaption objDELYTBM_USTAGE_CODE = new WebCaption();//階段
		#endregion
		#region DATA
		/// <summary>
		/// Hidden form value named Txt_DATA_VFS_UXDIR_CODE, ordered right after the code field.
		/// </summary>
		private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
		#endregion
		/// <summary>
		/// Shows the fixed screen code. OnInit adds it to the form without any permission check.
		/// </summary>
		private WebCaption objDELYTBM_XUID_CODE = new WebCaption();//XUID
		#endregion

		#endregion

		#region WEBFORM_INIT
		#region setValue
		/// <summary>
		/// Copies the eleven editable text boxes into the entity. Security and audit values move
		/// only the other way, in getValue.
		/// </summary>
		public void setValue() {
			_UID02120AEntity.DELY_CODE = _Convert.ToString(objDELYTBM_DELY_CODE.Text);
			// The request value only wins when the "IsPostBack" status entry is empty and
			// lnk_DELYTBM_DELY_CODE is non-empty. For example, a request carrying
			// lnk_DELYTBM_DELY_CODE=A001 with an empty "IsPostBack" sets the entity code to A001,
			// whatever the box held.
			if (_STATUS_DATA["IsPostBack"] == "") {
				if (ZZGeneral.XRequest("lnk_DELYTBM_DELY_CODE") != "") {
					_UID02120AEntity.DELY_CODE = ZZGeneral.XRequest("lnk_DELYTBM_DELY_CODE");
				}
			}
			_UID02120AEntity.DELY_NAME01 = _Convert.ToString(objDELYTBM_DELY_NAME01.Text);
			_UID02120AEntity.DELY_ADR01 = _Convert.ToString(objDELYTBM_DELY_ADR01.Text);
			_UID02120AEntity.DELY_ADR02 = _Convert.ToString(objDELYTBM_DELY_ADR02.Text);
			_UID02120AEntity.DELY_ADR03 = _Convert.ToString(objDELYTBM_DELY_ADR03.Text);
			_UID02120AEntity.DELY_ADR04 = _Convert.ToString(objDELYTBM_DELY_ADR04.Text);
			_UID02120AEntity.DELY_CONT = _Convert.ToString(objDELYTBM_DELY_CONT.Text);
			_UID02120AEntity.DELY_FAX = _Convert.ToString(objDELYTBM_DELY_FAX.Text);
			_UID02120AEntity.CTRY_CODE = _Convert.ToString(objDELYTBM_CTRY_CODE.Text);
			_UID02120AEntity.DELY_PORT = _Convert.ToString(objDELYTBM_DELY_PORT.Text);
			_UID02120AEntity.DELY_TEL = _Convert.ToString(objDELYTBM_DELY_TEL.Text);
		}
		#endregion
		#region DbTab
		#region getValue
		/// <summary>
		/// Mirror of setValue: entity values go into the controls, and DELY_CODE also goes into the
		/// panels' "XDELY_CODE" slot for the title.
		/// </summary>
		public void getValue() {
			//Title
			objWebPanels["UID02120A", "XDELY_CODE"] = _Convert.ToString(_UID02120AEntity.DELY_CODE);
			objDELYTBM_DELY_CODE.Text = _Convert.ToString(_UID02120AEntity.DELY_CODE);
			objDELYTBM_DELY_NAME01.Text = _Convert.ToString(_UID02120AEntity.DELY_NAME01);
			objDELYTBM_DELY_ADR01.Text = _Convert.ToString(_UID02120AEntity.DELY_ADR01);
			objDELYTBM_DELY_ADR02.Text = _Convert.ToString(_UID02120AEntity.DELY_ADR02);
			objDELYTBM_DELY_ADR03.Text = _Convert.ToString(_UID02120AEntity.DELY_ADR03);
			objDELYTBM_DELY_ADR04.Text = _Convert.ToString(_UID02120AEntity.DELY_ADR04);
			objDELYTBM_DELY_CONT.Text = _Convert.ToString(_UID02120AEntity.DELY_CONT);
			objDELYTBM_DELY_FAX.Text = _Convert.ToString(_UID02120AEntity.DELY_FAX);
			objDELYTBM_CTRY_CODE.Text = _Convert.ToString(_UID02120AEntity.CTRY_CODE);
			objDELYTBM_DELY_PORT.Text = _Convert.ToString(_UID02120AEntity.DELY_PORT);
			objDELYTBM_DELY_TEL.Text = _Convert.ToString(_UID02120AEntity.DELY_TEL);

			// Security and audit values are assigned directly, without going through _Convert as
			// the editable fields above do.
			objDELYTBM_USECURITY_CODE1.Text = _UID02120AEntity.USECURITY_CODE1;
			objDELYTBM_USECURITY_CODE2.Text = _UID02120AEntity.USECURITY_CODE2;
			objDELYTBM_USECURITY_CODE3.Text = _UID02120AEntity.USECURITY_CODE3;
			objDELYTBM_USECURITY_CODE4.Text = _UID02120AEntity.USECURITY_CODE4;
			objDELYTBM_USECURITY_CODE5.Text = _UID02120AEntity.USECURITY_CODE5;
			objDELYTBM_USECURITY_CODE6.Text = _UID02120AEntity.USECURITY_CODE6;
			objDELYTBM_USECURITY_RIGHT.Text = _UID02120AEntity.USECURITY_RIGHT.ToString();
			objDELYTBM_UZADD_DATE.Text = _UID02120AEntity.UZADD_DATE;
			objDELYTBM_UZADD_USER.Text = _UID02120AEntity.UZADD_USER;
			objDELYTBM_UZCHG_DATE.Text = _UID02120AEntity.UZCHG_DATE;
			objDELYTBM_UZCHG_USER.Text = _UID02120AEntity.UZCHG_USER;
		}
		#endregion
		#endregion
		#region OnInit
		/// <summary>
		/// Builds the whole screen in a fixed order: status, the shared transaction, panels,
		/// captions, the lookup, form fields, custom fields, permission captions, dependencies, the
		/// list panel, and finally the window's own OnInit.
		/// </summary>
		public void OnInit(System.Web.HttpContext objHttpContext) {
			UID_CODE = "UID02120A";
			// Set first, because the StreamContext, live management, captions, lookup, form, list
			// and window all take this name.
			DbName = ZZGeneral.DbName();
			//UID02120A
			#region XSTATUS_INIT
			_STATUS_DATA.OnInit(objHttpContext);
			// The screen and query codes go into the status bag before the stored event and view
			// values are read back out of it.
			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
			_STATUS_DATA["ZZUSQL_CODE"] = "QID02120A";
			ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
			ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
			LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
			ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
			ZZEventStage = _STATUS_DATA["ZZEventStage"];
			ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
			ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
			ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
			#endregion
			#region UNIT_OF_WORK
			// This single StreamContext is shared by the converter, permissions, dbTab, window,
			// settings, lookup, XOption, XDepend, ZZCDF and the toolbars, and Render gives it to
			// the list as well.
			Trans = new StreamContext(DbName);
			ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);

			XLiveManagement oXLiveManagement = XLiveManagement.getInstance();
			oXLiveManagement.DbName = DbName;
			// The logon id always comes from the live block entry. LOGON_LANG falls back to that
			// entry only when the status bag gave an empty value.
			ZZLOGON_ID = oXLiveManagement[ZZLiveBlock].getValue("LOGON_ID");
			if (LOGON_LANG == "") {
				LOGON_LANG = oXLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
			}
			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;

			_Captions = new ZZCaptions();
			_Captions.DbName = DbName;

			_DocsPermission.Trans = Trans;
			#endregion
			#region DbTab
			// dbTab builds the panels for this screen code. They replace objWebPanels and are
			// added to the window.
			dbTab oDbTab = new dbTab();
			oDbTab.UID_CODE = UID_CODE;
			oDbTab.Trans = Trans;
			oDbTab.Create();
			objWebPanels = oDbTab.Panels;
			oWindow.AddPanels(objWebPanels);

			#region TITLE
			oWindow.Trans = Trans;
			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG;

			ZZSetting oZZSetting = new ZZSetting();
			oZZSetting.Trans = Trans;
			#endregion

			// Must run before the Caption calls that follow, since every label on the screen is
			// looked up through _Captions.
			_Captions.LoadCaption();

			#region Txt_Quick_Field
			// The option list starts in VIEW status. When the ZZLOOKUP_ANY_COLUMN setting is true,
			// an "any column" entry goes in first and the list is switched to HIDDEN. With the
			// setting on, the list ends up with twelve entries, and with it off, eleven.
			_WebOption.Name = "Txt_Quick_Field";
			_WebOption.STATUS_CODE = "VIEW";
			_WebOption.VIEW_STATUS_CODE = "VIEW";
			bool XZZLOOKUP_ANY_COLUMN_BL = oZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
			if (XZZLOOKUP_ANY_COLUMN_BL) {
				_WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
				_WebOption.STATUS_CODE = "HIDDEN";
				_WebOption.VIEW_STATUS_CODE = "HIDDEN";
			}
			//UID02120A
			_WebOption.Add("DELYTBM.DELY_CODE", _Captions.Caption(UID_CODE, "lbl_DELY_CODE"));
			_WebOption.Add("DELYTBM.DELY_NAME01", _Captions.Caption(UID_CODE, "lbl_DELY_NAME01"));
			_WebOption.Add("DELYTBM.DELY_ADR01", _Captions.Caption(UID_CODE, "lbl_DELY_ADR01"));
			_WebOption.Add("DELYTBM.DELY_ADR02", _Captions.Caption(UID_CODE, "lbl_DELY_ADR02"));
			_WebOption.Add("DELYTBM.DELY_ADR03", _Captions.Caption(UID_CODE, "lbl_DELY_ADR03"));
			_WebOption.Add("DELYTBM.DELY_ADR04", _Captions.Caption(UID_CODE, "lbl_DELY_ADR04"));
			_WebOption.Add("DELYTBM.DELY_CONT", _Captions.Caption(UID_CODE, "lbl_DELY_CONT"));
			_WebOption.Add("DELYTBM.DELY_FAX", _Captions.Caption(UID_CODE, "lbl_DELY_FAX"));
			_WebOption.Add("DELYTBM.CTRY_CODE", _Captions.Caption(UID_CODE, "lbl_CTRY_CODE"));
			_WebOption.Add("DELYTBM.DELY_PORT", _Captions.Caption(UID_CODE, "lbl_DELY_PORT"));
			_WebOption.Add("DELYTBM.DELY_TEL", _Captions.Caption(UID_CODE, "lbl_DELY_TEL"));
			#endregion
			#region Txt_Quick_Text
			// The lookup queries through "QDD02120A" and carries the option list, so the window
			// renders the column choice and search text together.
			_WebLookup.UGET_CODE = "QDD02120A";
			_WebLookup.Trans = Trans;
			_WebLookup.DbName = DbName;
			_WebLookup.XWebOption = _WebOption;
			oWindow.AddLookUp(_WebLookup);
			#endregion
			#region XOption
			XOption objXOption = new XOption();
			objXOption.UID_CODE = UID_CODE;
			objXOption.Trans = Trans;
			#endregion
			#region XDepend
			// Processed only after every control is on the form, near the end of OnInit.
			XDepend objXDepend = new XDepend();
			objXDepend.UID_CODE = UID_CODE;
			objXDepend.Trans = Trans;
			#endregion
			#region CDF
			ZZCDF objZZCDF = new ZZCDF();
			objZZCDF.UID_CODE = UID_CODE;
			objZZCDF.Trans = Trans;
			#endregion
			#region MASTER_FORM
			oXForm = new XForm();
			oXForm.UID_CODE = UID_CODE;
			oXForm.DbName = DbName;
			#region DELYTBM
			// Each fixed field follows the same pattern: name Txt_DELYTBM_<column>, a Length of 8,
			// 40 or 20, and an Index that orders the form. Only DELY_CODE lists "ADDNEW" alone in
			// STATUS_CODE, and only the code and DELY_NAME01 are Compulsory.
			objDELYTBM_DELY_CODE.Name = "Txt_DELYTBM_DELY_CODE";
			objDELYTBM_DELY_CODE.OnBlurEvents = "";
			objDELYTBM_DELY_CODE.Length = 8;
			objDELYTBM_DELY_CODE.Height = 0;
			objDELYTBM_DELY_CODE.Decimal_Point = 0;
			objDELYTBM_DELY_CODE.STATUS_CODE = "ADDNEW";
			objDELYTBM_DELY_CODE.Compulsory = true;
			objDELYTBM_DELY_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_DELY_CODE");
			objDELYTBM_DELY_CODE.COLSPAN = 1;
			objDELYTBM_DELY_CODE.ROWSPAN = 1;
			// Indexes run from 102000 (code) through 103000 (name) and 107000 to 115000. The gaps
			// leave room for the hidden box at 102002 and for custom fields placed by their
			// ORDINAL.
			objDELYTBM_DELY_CODE.Index = 102000;
			objDELYTBM_DELY_CODE.NEW_LINE = true;
			objDELYTBM_DELY_CODE.NEW_CELL = true;
			objDELYTBM_DELY_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objDELYTBM_DELY_CODE);

			objDELYTBM_DELY_NAME01.Name = "Txt_DELYTBM_DELY_NAME01";
			objDELYTBM_DELY_NAME01.OnBlurEvents = "";
			objDELYTBM_DELY_NAME01.Length = 40;
			objDELYTBM_DELY_NAME01.Height = 0;
			objDELYTBM_DELY_NAME01.Decimal_Point = 0;
			objDELYTBM_DELY_NAME01.STATUS_CODE = "ADDNEW,UPDATE";
			objDELYTBM_DELY_NAME01.Compulsory = true;
			objDELYTBM_DELY_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_DELY_NAME01");
			objDELYTBM_DELY_NAME01.COLSPAN = 1;
			objDELYTBM_DELY_NAME01.ROWSPAN = 1;
			objDELYTBM_DELY_NAME01.Index = 103000;
			objDELYTBM_DELY_NAME01.NEW_LINE = true;
			objDELYTBM_DELY_NAME01.NEW_CELL = true;
			objDELYTBM_DELY_NAME01.LINE_REVEAL = false;
			oXForm.AddObject(objDELYTBM_DELY_NAME01);

			objDELYTBM_DELY_ADR01.Name = "Txt_DELYTBM_DELY_ADR01";
			objDELYTBM_DELY_ADR01.OnBlurEvents = "";
			objDELYTBM_DELY_ADR01.Length = 40;
			objDELYTBM_DELY_ADR01.Height = 0;
			objDELYTBM_DELY_ADR01.Decimal_Point = 0;
			objDELYTBM_DELY_ADR01.STATUS_CODE = "ADDNEW,UPDATE";
			objDELYTBM_DELY_ADR01.Compulsory = false;
			objDELYTBM_DELY_ADR01.Caption = _Captions.Caption(UID_CODE, "lbl_DELY_ADR01");
			objDELYTBM_DELY_ADR01.COLSPAN = 1;
			objDELYTBM_DELY_ADR01.ROWSPAN = 1;
			objDELYTBM_DELY_ADR01.Index = 107000;
			objDELYTBM_DELY_ADR01.NEW_LINE = true;
			objDELYTBM_DELY_ADR01.NEW_CELL = true;
			objDELYTBM_DELY_ADR01.LINE_REVEAL = false;
			oXForm.AddObject(objDELYTBM_DELY_ADR01);

			objDELYTBM_DELY_ADR02.Name = "Txt_DELYTBM_DELY_ADR02";
			objDELYTBM_DELY_ADR02.OnBlurEvents = "";
			objDELYTBM_DELY_ADR02.Length = 40;
			objDELYTBM_DELY_ADR02.Height = 0;
			objDELYTBM_DELY_ADR02.Decimal_Point = 0;
			objDELYTBM_DELY_ADR02.STATUS_CODE = "ADDNEW,UPDATE";
			objDELYTBM_DELY_ADR02.Compulsory = false;
			objDELYTBM_DELY_ADR02.Caption = _Captions.Caption(UID_CODE, "lbl_DELY_ADR02");
			objDELYTBM_DELY_ADR02.COLSPAN = 1;
			objDELYTBM_DELY_ADR02.ROWSPAN = 1;
			objDELYTBM_DELY_ADR02.Index = 108000;
			objDELYTBM_DELY_ADR02.NEW_LINE = true;
			objDELYTBM_DELY_ADR02.NEW_CELL = true;
			objDELYTBM_DELY_ADR02.LINE_REVEAL = false;
			oXForm.AddObject(objDELYTBM_DELY_ADR02);

			objDELYTBM_DELY_ADR03.Name = "Txt_DELYTBM_DELY_ADR03";
			objDELYTBM_DELY_ADR03.OnBlurEvents = "";
			objDELYTBM_DELY_ADR03.Length = 40;
			objDELYTBM_DELY_ADR03.Height = 0;
			objDELYTBM_DELY_ADR03.Decimal_Point = 0;
			objDELYTBM_DELY_ADR03.STATUS_CODE = "ADDNEW,UPDATE";
			objDELYTBM_DELY_ADR03.Compulsory = false;
			objDELYTBM_DELY_ADR03.Caption = _Captions.Caption(UID_CODE, "lbl_DELY_ADR03");
			objDELYTBM_DELY_ADR03.COLSPAN = 1;
			objDELYTBM_DELY_ADR03.ROWSPAN = 1;
			objDELYTBM_DELY_ADR03.Index = 109000;
			objDELYTBM_DELY_ADR03.NEW_LINE = true;
			objDELYTBM_DELY_ADR03.NEW_CELL = true;
			objDELYTBM_DELY_ADR03.LINE_REVEAL = false;
			oXForm.AddObject(objDELYTBM_DELY_ADR03);

			objDELYTBM_DELY_ADR04.Name = "Txt_DELYTBM_DELY_ADR04";
			objDELYTBM_DELY_ADR04.OnBlurEvents = "";
			objDELYTBM_DELY_ADR04.Length = 40;
			objDELYTBM_DELY_ADR04.Height = 0;
			objDELYTBM_DELY_ADR04.Decimal_Point = 0;
			objDELYTBM_DELY_ADR04.STATUS_CODE = "ADDNEW,UPDATE";
			objDELYTBM_DELY_ADR04.Compulsory = false;
			objDELYTBM_DELY_ADR04.Caption = _Captions.Caption(UID_CODE, "lbl_DELY_ADR04");
			objDELYTBM_DELY_ADR04.COLSPAN = 1;
			objDELYTBM_DELY_ADR04.ROWSPAN = 1;
			objDELYTBM_DELY_ADR04.Index = 110000;
			objDELYTBM_DELY_ADR04.NEW_LINE = true;
			objDELYTBM_DELY_ADR04.NEW_CELL = true;
			objDELYTBM_DELY_ADR04.LINE_REVEAL = false;
			oXForm.AddObject(objDELYTBM_DELY_ADR04);

			objDELYTBM_DELY_CONT.Name = "Txt_DELYTBM_DELY_CONT";
			objDELYTBM_DELY_CONT.OnBlurEvents = "";
			objDELYTBM_DELY_CONT.Length = 20;
			objDELYTBM_DELY_CONT.Height = 0;
			objDELYTBM_DELY_CONT.Decimal_Point = 0;
			objDELYTBM_DELY_CONT.STATUS_CODE = "ADDNEW,UPDATE";
			objDELYTBM_DELY_CONT.Compulsory = false;
			objDELYTBM_DELY_CONT.Caption = _Captions.Caption(UID_CODE, "lbl_DELY_CONT");
			objDELYTBM_DELY_CONT.COLSPAN = 1;
			objDELYTBM_DELY_CONT.ROWSPAN = 1;
			objDELYTBM_DELY_CONT.Index = 111000;
			objDELYTBM_DELY_CONT.NEW_LINE = true;
			objDELYTBM_DELY_CONT.NEW_CELL = true;
			objDELYTBM_DELY_CONT.LINE_REVEAL = false;
			oXForm.AddObject(objDELYTBM_DELY_CONT);

			objDELYTBM_DELY_FAX.Name = "Txt_DELYTBM_DELY_FAX";
			objDELYTBM_DELY_FAX.OnBlurEvents = "";
			objDELYTBM_DELY_FAX.Length = 20;
			objDELYTBM_DELY_FAX.Height = 0;
			objDELYTBM_DELY_FAX.Decimal_Point = 0;
			objDELYTBM_DELY_FAX.STATUS_CODE = "ADDNEW,UPDATE";
			objDELYTBM_DELY_FAX.Compulsory = false;
			objDELYTBM_DELY_FAX.Caption = _Captions.Caption(UID_CODE, "lbl_DELY_FAX");
			objDELYTBM_DELY_FAX.COLSPAN = 1;
			objDELYTBM_DELY_FAX.ROWSPAN = 1;
			objDELYTBM_DELY_FAX.Index = 112000;
			objDELYTBM_DELY_FAX.NEW_LINE = true;
			objDELYTBM_DELY_FAX.NEW_CELL = true;
			objDELYTBM_DELY_FAX.LINE_REVEAL = false;
			oXForm.AddObject(objDELYTBM_DELY_FAX);

			objDELYTBM_CTRY_CODE.Name = "Txt_DELYTBM_CTRY_CODE";
			objDELYTBM_CTRY_CODE.OnBlurEvents = "";
			objDELYTBM_CTRY_CODE.Length = 8;
			objDELYTBM_CTRY_CODE.Height = 0;
			objDELYTBM_CTRY_CODE.Decimal_Point = 0;
			objDELYTBM_CTRY_CODE.STATUS_CODE = "ADDNEW,UPDATE";
			objDELYTBM_CTRY_CODE.Compulsory = false;
			objDELYTBM_CTRY_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_CTRY_CODE");
			objDELYTBM_CTRY_CODE.COLSPAN = 1;
			objDELYTBM_CTRY_CODE.ROWSPAN = 1;
			objDELYTBM_CTRY_CODE.Index = 113000;
			objDELYTBM_CTRY_CODE.NEW_LINE = true;
			objDELYTBM_CTRY_CODE.NEW_CELL = true;
			objDELYTBM_CTRY_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objDELYTBM_CTRY_CODE);

			// After the country box is added, it gets a browser over CTRYTBM.CTRY_CODE. Its empty
			// OnBlurEvents is replaced by a RefreshData call that names this box.
			objDELYTBM_CTRY_CODE.Browser = objDELYTBM_CTRY_CODEBrw;
			objDELYTBM_CTRY_CODEBrw.UGET_CODE = "CTRY_CODE";
			objDELYTBM_CTRY_CODEBrw.Data_Viewer = "";
			objDELYTBM_CTRY_CODEBrw.ACTIVE_FIELD = "CTRYTBM.CTRY_CODE";
			objDELYTBM_CTRY_CODE.OnBlurEvents = "RefreshData('CTRY_CODE','XREF','Txt_DELYTBM_CTRY_CODE');";
			objDELYTBM_CTRY_CODE.UGET_CODE = "CTRY_CODE";

			objDELYTBM_DELY_PORT.Name = "Txt_DELYTBM_DELY_PORT";
			objDELYTBM_DELY_PORT.OnBlurEvents = "";
			objDELYTBM_DELY_PORT.Length = 8;
			objDELYTBM_DELY_PORT.Height = 0;
			objDELYTBM_DELY_PORT.Decimal_Point = 0;
			objDELYTBM_DELY_PORT.STATUS_CODE = "ADDNEW,UPDATE";
			objDELYTBM_DELY_PORT.Compulsory = false;
			objDELYTBM_DELY_PORT.Caption = _Captions.Caption(UID_CODE, "lbl_DELY_PORT");
			objDELYTBM_DELY_PORT.COLSPAN = 1;
			objDELYTBM_DELY_PORT.ROWSPAN = 1;
			objDELYTBM_DELY_PORT.Index = 114000;
			objDELYTBM_DELY_PORT.NEW_LINE = true;
			objDELYTBM_DELY_PORT.NEW_CELL = true;
			objDELYTBM_DELY_PORT.LINE_REVEAL = false;
			oXForm.AddObject(objDELYTBM_DELY_PORT);

			// Same wiring as the country box, with a PORT_CODE browser over PORTBLM.PORT_CODE.
			objDELYTBM_DELY_PORT.Browser = objDELYTBM_DELY_PORTBrw;
			objDELYTBM_DELY_PORTBrw.UGET_CODE = "PORT_CODE";
			objDELYTBM_DELY_PORTBrw.Data_Viewer = "";
			objDELYTBM_DELY_PORTBrw.ACTIVE_FIELD = "PORTBLM.PORT_CODE";
			objDELYTBM_DELY_PORT.OnBlurEvents = "RefreshData('PORT_CODE','XREF','Txt_DELYTBM_DELY_PORT');";
			objDELYTBM_DELY_PORT.UGET_CODE = "PORT_CODE";

			objDELYTBM_DELY_TEL.Name = "Txt_DELYTBM_DELY_TEL";
			objDELYTBM_DELY_TEL.OnBlurEvents = "";
			objDELYTBM_DELY_TEL.Length = 20;
			objDELYTBM_DELY_TEL.Height = 0;
			objDELYTBM_DELY_TEL.Decimal_Point = 0;
			objDELYTBM_DELY_TEL.STATUS_CODE = "ADDNEW,UPDATE";
			objDELYTBM_DELY_TEL.Compulsory = false;
			objDELYTBM_DELY_TEL.Caption = _Captions.Caption(UID_CODE, "lbl_DELY_TEL");
			objDELYTBM_DELY_TEL.COLSPAN = 1;
			objDELYTBM_DELY_TEL.ROWSPAN = 1;
			objDELYTBM_DELY_TEL.Index = 115000;
			objDELYTBM_DELY_TEL.NEW_LINE = true;
			objDELYTBM_DELY_TEL.NEW_CELL = true;
			objDELYTBM_DELY_TEL.LINE_REVEAL = false;
			oXForm.AddObject(objDELYTBM_DELY_TEL);
			#endregion

			#region CDF
			// Each ZZCDF row becomes a control chosen by CDF_TP_CODE: "D" gives a date box, "L" a
			// check box, "N" a float box, and any other code a text box.
			objZZCDF.Process();
			foreach (VContexts ZZCDFRow in objZZCDF.ZZCDFS) {
				AComponent obj;
				if (ZZCDFRow.getValue("CDF_TP_CODE") == "D") {
					obj = new WebDateBox();
				} else if (ZZCDFRow.getValue("CDF_TP_CODE") == "L") {
					obj = new WebCheckBox();
				} else if (ZZCDFRow.getValue("CDF_TP_CODE") == "N") {
					obj = new WebFloatBox();
				} else {
					obj = new WebTextBox();
				}

				// For example, a row with CDF_TP_CODE "N", CDF_CODE "WT", DECIMAL_POINT 2 and
				// ORDINAL 112500 gives a float box named Txt_CDF_WT with two decimals. It sits
				// between the fax (112000) and the country code (113000).
				obj.Name = "Txt_CDF_" + ZZCDFRow.getValue("CDF_CODE");
				obj.Length = ZZCDFRow.getInteger("CDF_LENGTH");
				obj.Height = 1;
				obj.Decimal_Point = ZZCDFRow.getInteger("DECIMAL_POINT");
				obj.STATUS_CODE = ZZCDFRow.getValue("STATUS_CODE");
				// A nullable column makes the field optional. The caption comes from the row's
				// LABEL_ID through _Captions, or from CDF_NAME01 when LABEL_ID is empty.
				obj.Compulsory = !ZZCDFRow.getBoolean("COLUMN_NULLABLE");
				if (ZZCDFRow.getValue("LABEL_ID") != "") {
					obj.Caption = _Captions.Caption(UID_CODE, ZZCDFRow.getValue("LABEL_ID"));
				} else {
					obj.Caption = ZZCDFRow.getValue("CDF_NAME01");
				}
				obj.COLSPAN = 1;
				obj.ROWSPAN = 1;
				obj.Index = ZZCDFRow.getInteger("ORDINAL");
				obj.NEW_LINE = true;
				obj.NEW_CELL = true;
				obj.LINE_REVEAL = false;
				_ZZCDFElect.Add(obj);
				oXForm.AddObject(obj);
			}
			#endregion
			#region AuthObject
			// Checks the "SECURITY_CODE" right for this screen and logon id. Without it, none of
			// the twelve security and audit captions join the form, though getValue still fills
			// their Text.
			if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE")) {
				// NEW_LINE is set on the first caption of each pair (codes 1/2, 3/4, 5/6,
				// right/stage, add date/user, change date/user). USTAGE_CODE is set false
				// explicitly so it follows the rights caption.
				objDELYTBM_USECURITY_CODE1.NEW_LINE = true;
				objDELYTBM_USECURITY_CODE1.Name = "Txt_DELYTBM_USECURITY_CODE1";
				objDELYTBM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
				oXForm.AuthObject(objDELYTBM_USECURITY_CODE1);
				objDELYTBM_USECURITY_CODE2.Name = "Txt_DELYTBM_USECURITY_CODE2";
				objDELYTBM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
				oXForm.AuthObject(objDELYTBM_USECURITY_CODE2);
				objDELYTBM_USECURITY_CODE3.NEW_LINE = true;
				objDELYTBM_USECURITY_CODE3.Name = "Txt_DELYTBM_USECURITY_CODE3";
				objDELYTBM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
				oXForm.AuthObject(objDELYTBM_USECURITY_CODE3);
				objDELYTBM_USECURITY_CODE4.Name = "Txt_DELYTBM_USECURITY_CODE4";
				objDELYTBM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
				oXForm.AuthObject(objDELYTBM_USECURITY_CODE4);
				objDELYTBM_USECURITY_CODE5.NEW_LINE = true;
				objDELYTBM_USECURITY_CODE5.Name = "Txt_DELYTBM_USECURITY_CODE5";
				objDELYTBM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
				oXForm.AuthObject(objDELYTBM_USECURITY_CODE5);
				objDELYTBM_USECURITY_CODE6.Name = "Txt_DELYTBM_USECURITY_CODE6";
				objDELYTBM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
				oXForm.AuthObject(objDELYTBM_USECURITY_CODE6);
				objDELYTBM_USECURITY_RIGHT.NEW_LINE = true;
				objDELYTBM_USECURITY_RIGHT.Name = "Txt_DELYTBM_USECURITY_RIGHT";
				objDELYTBM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
				oXForm.AuthObject(objDELYTBM_USECURITY_RIGHT);
				objDELYTBM_USTAGE_CODE.NEW_LINE = false;
				objDELYTBM_USTAGE_CODE.Name = "Txt_DELYTBM_USTAGE_CODE";
				objDELYTBM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
				oXForm.AuthObject(objDELYTBM_USTAGE_CODE);
				objDELYTBM_UZADD_DATE.NEW_LINE = true;
				objDELYTBM_UZADD_DATE.Name = "Txt_DELYTBM_UZADD_DATE";
				objDELYTBM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
				oXForm.AuthObject(objDELYTBM_UZADD_DATE);
				objDELYTBM_UZADD_USER.Name = "Txt_DELYTBM_UZADD_USER";
				objDELYTBM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
				oXForm.AuthObject(objDELYTBM_UZADD_USER);
				objDELYTBM_UZCHG_DATE.NEW_LINE = true;
				objDELYTBM_UZCHG_DATE.Name = "Txt_DELYTBM_UZCHG_DATE";
				objDELYTBM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
				oXForm.AuthObject(objDELYTBM_UZCHG_DATE);
				objDELYTBM_UZCHG_USER.Name = "Txt_DELYTBM_UZCHG_USER";
				objDELYTBM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
				oXForm.AuthObject(objDELYTBM_UZCHG_USER);
			}
			#endregion
			#region DATA
			objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
			objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
			objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
			objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
			// Index 102002 places this hidden box just after DELY_CODE at 102000. STATUS_CODE
			// "HIDDEN" keeps it off the visible layout.
			objDATA_VFS_UXDIR_CODE.Index = 102002;
			objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
			oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
			#endregion
			#region WebCaption
			objDELYTBM_XUID_CODE.NEW_LINE = true;
			objDELYTBM_XUID_CODE.Name = "Txt_DELYTBM_XUID_CODE";
			objDELYTBM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
			objDELYTBM_XUID_CODE.Text = "UID02120A";
			oXForm.AuthObject(objDELYTBM_XUID_CODE);
			#endregion

			// Dependencies are attached once all fixed, custom and permission controls exist. The
			// finished form is added to the window last.
			objXDepend.Process();
			oXForm.AddXDepend(objXDepend.Depends);
			oWindow.AddWebForm(oXForm);
			#endregion
			#endregion
			#region CELLS_PANEL
			// The list queries with "QID02120A", the same code written to ZZUSQL_CODE in the
			// status bag. It shows 15 rows per page, and its OnInit runs before WxfLook_Up is set.
			_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
			_WebCellsPanel.Name = "Wxf";
			_WebCellsPanel.UID_CODE = UID_CODE;
			_WebCellsPanel.USQL_CODE = "QID02120A";
			_WebCellsPanel.STATUS_CODE = "VIEW";
			_WebCellsPanel.IsRender = true;
			_WebCellsPanel.DbName = DbName;
			_WebCellsPanel.PageSize = 15;
			_WebCellsPanel.OnInit(objHttpContext);
			_WebCellsPanel.WxfLook_Up = true;
			// USQL_CODE was assigned just above, so this holds here. Render checks it again before
			// adding filters.
			if (_WebCellsPanel.USQL_CODE != "") {
				oWindow.AddWxfPanel(_WebCellsPanel);
			}
			#endregion
			#region WINDOWS INITIAL
			// The window's OnInit comes after every panel, lookup, form and list has been added to
			// it.
			oWindow.DbName = DbName;
			oWindow.OnInit(objHttpContext);

			#endregion
		}
		#endregion
		#region Render
		/// <summary>
		/// Runs after OnInit, and usually after getValue. It assembles the toolbar, pushes the view
		/// status and stage everywhere they are needed, filters and processes the list, and then
		/// renders the window.
		/// </summary>
		public void Render(HtmlTextWriter objTextWriter) {

			// The panels receive the list's current view status and the stage before the window
			// renders them.
			objWebPanels.setValue("UID02120A", "view_status", _WebCellsPanel.VIEW_STATUS);
			objWebPanels["UID02120A", "stage"] = ZZVIEW_STAGEU_CODE;
			#region FORM_STATUS
			#region WebToolbar
			// Basic toolbar buttons come first and replace objWebBTNS. The FUNS and PRINT buttons
			// are appended only when their lists are not null, so buttons appear in the order
			// basic, functions, print.
			dbToolbar oDbToolbar = new dbToolbar();
			oDbToolbar.BTNS_CODE = "BASIC;";
			oDbToolbar.UID_CODE = UID_CODE;
			oDbToolbar.Trans = Trans;
			oDbToolbar.DATA_STATUS_CODE = _UID02120AEntity.DATA_STATUS_CODE;
			oDbToolbar.Process();
			objWebBTNS = oDbToolbar.XWebBTNS;
			#endregion
			#region XWebBTNS-FUNS
			ZZBTNS objXWebBTNSFUNS = new ZZBTNS();
			objXWebBTNSFUNS.BTNS_CODE = "UID02120A_FUNS;Basic_VFS";
			objXWebBTNSFUNS.UID_CODE = UID_CODE;
			objXWebBTNSFUNS.BTN_CLASS_CODE = "FUNS";
			objXWebBTNSFUNS.Trans = Trans;
			objXWebBTNSFUNS.DATA_STATUS_CODE = _UID02120AEntity.DATA_STATUS_CODE;
			objXWebBTNSFUNS.Process();
			if (objXWebBTNSFUNS.BTNS != null) {
				objWebBTNS.AddRange(objXWebBTNSFUNS.BTNS);
			}
			#endregion
			#region XWebBTNS-PRINT
			ZZBTNS objXWebBTNSPRINT = new ZZBTNS();
			objXWebBTNSPRINT.BTNS_CODE = "ADVANCE;UID02120A";
			objXWebBTNSPRINT.UID_CODE = UID_CODE;
			objXWebBTNSPRINT.BTN_CLASS_CODE = "PRINT";
			// Only the PRINT buttons receive the view stage.
			objXWebBTNSPRINT.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			objXWebBTNSPRINT.Trans = Trans;
			objXWebBTNSPRINT.DATA_STATUS_CODE = _UID02120AEntity.DATA_STATUS_CODE;
			objXWebBTNSPRINT.Process();
			if (objXWebBTNSPRINT.BTNS != null) {
				objWebBTNS.AddRange(objXWebBTNSPRINT.BTNS);
			}
			#endregion
			#endregion

			oWindow.AddToolBar(objWebBTNS);

			#region VFS
			// The stage shows in the USTAGE caption, but that caption is on the form only when
			// AccessRight allowed it in OnInit.
			objDELYTBM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
			// The view status and stage go back into the status bag, the window and the list, so
			// all three agree when rendering.
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
			//**唯獨*******************************************
			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			//**唯獨*******************************************

			//**唯獨*******************************************			
			_WebCellsPanel.Trans = Trans;
			_WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			_WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.ZZEventArgs = ZZEventArgs;
			#region setValue
			#region ACTIVE
			// Marks the entity's PK_DATA as the list's current row, so the row being edited is the
			// one pointed at.
			_WebCellsPanel.Pointer_Value = _UID02120AEntity.PK_DATA;
			#endregion
			#endregion
			#region AddXWhereClause
			// A filter is added only when both a column choice and search text are present. It
			// takes one of three shapes: a choice containing ";" is used as the column list; the
			// "ZZLOOKUP_ANY_COLUMN" choice expands to the eleven columns built below; and any
			// other choice is searched as a single column.
			if (_WebCellsPanel.USQL_CODE != "") {
				if (_WebOption.Text != "" && _WebLookup.Text != "") {
					string ZZLOOKUP_ANY_COLUMN = "";
					// The built string starts with ";" and reads
					// ";DELYTBM.DELY_CODE;…;DELYTBM.DELY_TEL". It must list the same columns as
					// the option entries added in OnInit.
					ZZLOOKUP_ANY_COLUMN = ZZLOOKUP_ANY_COLUMN + ";DELYTBM.DELY_CODE";
					ZZLOOKUP_ANY_COLUMN = ZZLOOKUP_ANY_COLUMN + ";DELYTBM.DELY_NAME01";
					ZZLOOKUP_ANY_COLUMN = ZZLOOKUP_ANY_COLUMN + ";DELYTBM.DELY_ADR01";
					ZZLOOKUP_ANY_COLUMN = ZZLOOKUP_ANY_COLUMN + ";DELYTBM.DELY_ADR02";
					ZZLOOKUP_ANY_COLUMN = ZZLOOKUP_ANY_COLUMN + ";DELYTBM.DELY_ADR03";
					ZZLOOKUP_ANY_COLUMN = ZZLOOKUP_ANY_COLUMN + ";DELYTBM.DELY_ADR04";
					ZZLOOKUP_ANY_COLUMN = ZZLOOKUP_ANY_COLUMN + ";DELYTBM.DELY_CONT";
					ZZLOOKUP_ANY_COLUMN = ZZLOOKUP_ANY_COLUMN + ";DELYTBM.DELY_FAX";
					ZZLOOKUP_ANY_COLUMN = ZZLOOKUP_ANY_COLUMN + ";DELYTBM.CTRY_CODE";
					ZZLOOKUP_ANY_COLUMN = ZZLOOKUP_ANY_COLUMN + ";DELYTBM.DELY_PORT";
					ZZLOOKUP_ANY_COLUMN = ZZLOOKUP_ANY_COLUMN + ";DELYTBM.DELY_TEL";

					ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
					if ((_WebOption.Text.IndexOf(";") >= 0)) {
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
					} else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN") {
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", ZZLOOKUP_ANY_COLUMN, _WebLookup.Text);
					} else {
						// For example, choosing "DELYTBM.DELY_FAX" and searching "02" gives
						// AddXWhereClause("", "DELYTBM.DELY_FAX", "02").
						_WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
					}
				}
			}
			#endregion
			// Runs after the pointer and any filter are set, so both shape the rows it loads.
			_WebCellsPanel.Process();

			// The window gets the updated status bag, the shared transaction and the Exceptions
			// list before it renders.
			oWindow.WindowsStatus = _STATUS_DATA;
			oWindow.UID_CODE = "UID02120A";
			oWindow.Template = "";
			oWindow.Trans = Trans;
			oWindow.Exceptions = Exceptions;
			oWindow.Render(objTextWriter);
			#endregion
		}
		#endregion
		#endregion

		/// <summary>
		/// Swapping the entity changes what getValue shows, and which DATA_STATUS_CODE and PK_DATA
		/// Render uses.
		/// </summary>
		public UID02120AE Entity {
			get { return _UID02120AEntity; }
			set { _UID02120AEntity = value; }
		}

		#region WebLookup
		/// <summary>
		/// The search text that Render uses to filter the list when a column is also chosen.
		/// </summary>
		public string ZZLookup {
			get { return _WebLookup.Text; }
			set { _WebLookup.Text = value; }
		}
		#endregion
		#region WebOption
		/// <summary>
		/// The chosen column key. A value containing ";" is treated by Render as a list of columns.
		/// </summary>
		public string ZZWebOption {
			get { return _WebOption.Text; }
			set { _WebOption.Text = value; }
		}
		#endregion
		/// <summary>
		/// The list the window renders, so ACTIVETAB can restore its view status.
		/// </summary>
		public WebCellsPanel ZZWxfPanel {
			get { return _WebCellsPanel; }
		}
		#region WebPanels
		/// <summary>
		/// getValue and Render write into whatever instance this holds when they run.
		/// </summary>
		public WebPanels ZZPanels {
			get { return objWebPanels; }
			set { objWebPanels = value; }
		}
		#endregion

		/// <summary>
		/// OnInit overwrites this with ZZGeneral.DbName() before using it.
		/// </summary>
		public string DbName {
			get { return _DbName; }
			set { _DbName = value; }
		}
		/// <summary>
		/// OnInit overwrites this from the status bag, and the live block it names supplies
		/// ZZLOGON_ID and the fallback LOGON_LANG.
		/// </summary>
		public string ZZLiveBlock {
			get { return _ZZLiveBlock; }
			set { _ZZLiveBlock = value; }
		}
		public string ZZLOGON_ID {
			get { return _ZZLOGON_ID; }
			set { _ZZLOGON_ID = value; }
		}
		public string ZZEventOpts {
			get { return _ZZEventOpts; }
			set { _ZZEventOpts = value; }
		}
		/// <summary>
		/// Read from the status bag in OnInit. Render writes it back to the bag and passes it to
		/// the window and the list; ZZVIEW_STAGEU_CODE below follows the same path.
		/// </summary>
		public string ZZVIEW_STATUS_CODE {
			get { return _ZZVIEW_STATUS_CODE; }
			set { _ZZVIEW_STATUS_CODE = value; }
		}
		public string ZZVIEW_STAGEU_CODE {
			get { return _ZZVIEW_STAGEU_CODE; }
			set { _ZZVIEW_STAGEU_CODE = value; }
		}
		public string ZZEventStatus {
			get { return _ZZEventStatus; }
			set { _ZZEventStatus = value; }
		}
		public string ZZEventStage {
			get { return _ZZEventStage; }
			set { _ZZEventStage = value; }
		}
		public string ZZEventArgs {
			get { return _ZZEventArgs; }
			set { _ZZEventArgs = value; }
		}

		/// <summary>
		/// Comes from the status bag, or from the live block when the bag gave an empty value.
		/// </summary>
		public string LOGON_LANG {
			get { return _LOGON_LANG; }
			set { _LOGON_LANG = value; }
		}
		public string ATVT_CODE {
			get { return _ATVT_CODE; }
			set { _ATVT_CODE = value; }
		}
		public string DATA_STATUS_CODE {
			get { return _DATA_STATUS_CODE; }
			set { _DATA_STATUS_CODE = value; }
		}

	}
}
