/*
 * Business rules for delivery records in table DELYTBM, keyed by DELY_CODE: validation,
 * defaulting, a paged grid search, single-record navigation, insert, update and delete. Each
 * public data operation first asks _DocsPermission whether the logon user holds the matching right
 * on screen code UID02120A, and every failure is reported by adding a LogisticException to the
 * entity's Exceptions list instead of throwing. Initialize copies the base class's ZZLiveBlock,
 * Trans and ZZLOGON_ID into the helper objects, so it has to run after those are set and before
 * any other call uses the helpers. The fields objRetrieveEntity, objCondition and
 * objEntityContainer are scratch state that Verify, Retrieves, Update and Delete overwrite. Verify
 * switches _DataPermission.TABLE_NAME to each lookup table and sets it back to DELYTBM at the end.
 * AddNew and Update both run Verify first and stop if it reported anything.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Entity;

namespace Ixlelin.UserPanel
{
	public class UID02120AM : BLogic
	{
		/// <summary>
		/// Used as the source name in the ZZTrace.Debug calls in Retrieves.
		/// </summary>
		private const string ZFILE_NAME = "UID02120AM";
		private const string IXLELIN_EDITION = "MIN";
		/// <summary>
		/// Scratch query state shared by several methods. Each method builds a new query and
		/// condition before using them, so nothing left here from an earlier call is relied on.
		/// </summary>
		private Dot.StreamObject.CriteriaRetrieve objRetrieveEntity;
		private List<Dot.StreamObject.EntityObject> objEntityContainer;
		private Dot.StreamObject.Condition objCondition;
		/// <summary>
		/// Supplies per-field default values for Default; it is tagged with the screen code in the
		/// constructor.
		/// </summary>
		private ZZDefault objDefault = new ZZDefault();
		/// <summary>
		/// Adds row-level access conditions to queries. TABLE_NAME selects which table's rules
		/// apply, so it must name the table actually being queried when AccessCondition,
		/// UpdateCondition or DeleteCondition is called.
		/// </summary>
		private ZZDataPermission _DataPermission = new ZZDataPermission();
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		private ZZSetting _Setting = new ZZSetting();
		private XConvert _Convert = new XConvert();

		public UID02120AM()
		{
			// Uses the same screen code that the access checks below pass to _DocsPermission.
			objDefault.UID_CODE = "UID02120A";
		}

		public void Initialize()
		{
			objDefault.ZZLiveBlock = this.ZZLiveBlock;
			objDefault.Trans = this.Trans;
			objDefault.ZZLOGON_ID = this.ZZLOGON_ID;
			_Convert.ZZLiveBlock = this.ZZLiveBlock;
			_Convert.Trans = this.Trans;
			_DataPermission.ZZLiveBlock = this.ZZLiveBlock;
			_DataPermission.Trans = this.Trans;
			_DataPermission.TABLE_NAME = "DELYTBM";
			_DataPermission.ZZLOGON_ID = this.ZZLOGON_ID;
			// Computes the access rights for DELYTBM once per session. AddNew computes them again
			// before it reads ACCESS_AUTH.
			_DataPermission.DataAccessRight();
			_DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
			_DocsPermission.Trans = this.Trans;
			_Setting.ZZLOGON_ID = this.ZZLOGON_ID;
			_Setting.Trans = this.Trans;
		}

		public UID02120AE Verify(UID02120AE _Entity)
		{
			// DELY_CODE must not be null here, because Trim runs before the empty check. Trimming
			// first means a code made only of spaces counts as missing.
			_Entity.DELY_CODE = _Entity.DELY_CODE.Trim();
			// The missing-field checks do not return early, so one call can collect several
			// problems, for example a missing code and a missing name.
			if(Dot.StreamObject.Util.IsNullOrEmpty(_Entity.DELY_CODE))
			{
				_Entity.Exceptions.Add(new LogisticException("DELY_CODE", "DataMiss", ""));
			}
			if(Dot.StreamObject.Util.IsNullOrEmpty(_Entity.DELY_NAME01))
			{
				_Entity.Exceptions.Add(new LogisticException("DELY_NAME01", "DataMiss", ""));
			}
			// An empty country is allowed. The lookup runs only when a code is given.
			if(!Dot.StreamObject.Util.IsNullOrEmpty(_Entity.CTRY_CODE))
			{
				objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(CTRYTBMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("CTRY_CODE", _Entity.CTRY_CODE);
				// Switches the permission rules to the country table so the lookup sees only rows
				// the user may access. The switch is undone just before Verify returns.
				_DataPermission.TABLE_NAME = "CTRYTBM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if(objEntityContainer.Count==0)
				{
					_Entity.Exceptions.Add(new LogisticException("CTRY_CODE", "DataNotFd", _Entity.CTRY_CODE));
				}
				else
				{
				// A row that is returned but not marked Verified is treated the same as no row. On
				// success the stored code replaces the entered one.
				CTRYTBMEntity objEntity = (CTRYTBMEntity)objEntityContainer[0];
				if(objEntity.Verified)
				{
					_Entity.CTRY_CODE = objEntity.CTRY_CODE;
				}
				else
				{
					_Entity.Exceptions.Add(new LogisticException("CTRY_CODE", "DataNotFd", _Entity.CTRY_CODE));
					}
				}
			}
			// The port check mirrors the country check. It matches DELY_PORT against PORT_CODE in
			// PORTBLM under that table's access rules.
			if(!Dot.StreamObject.Util.IsNullOrEmpty(_Entity.DELY_PORT))
			{
				objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(PORTBLMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("PORT_CODE", _Entity.DELY_PORT);
				_DataPermission.TABLE_NAME = "PORTBLM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if(objEntityContainer.Count==0)
				{
					_Entity.Exceptions.Add(new LogisticException("DELY_PORT", "DataNotFd", _Entity.DELY_PORT));
				}
				else
				{
				PORTBLMEntity objEntity = (PORTBLMEntity)objEntityContainer[0];
				if(objEntity.Verified)
				{
					_Entity.DELY_PORT = objEntity.PORT_CODE;
				}
				else
				{
					_Entity.Exceptions.Add(new LogisticException("DELY_PORT", "DataNotFd", _Entity.DELY_PORT));
					}
				}
			}
			// Restores DELYTBM so the permission conditions added later in Retrieves, Update and
			// Delete use the delivery table's rules.
			_DataPermission.TABLE_NAME = "DELYTBM";
			return _Entity;
		} 

		/// <summary>
		/// Results keep the input order and hold the same entity objects, which the single Verify
		/// call has changed in place.
		/// </summary>
		public List<UID02120AE> Verify(List<UID02120AE> _Entitys)
		{
			List<UID02120AE> results = new List<UID02120AE>();
			foreach(UID02120AE _Entity in _Entitys)
			{
				results.Add( Verify(_Entity) );
			}
			return results;
		}

		/// <summary>
		/// Each field is passed through the default provider together with its current value, and
		/// the field takes whatever value comes back.
		/// </summary>
		public UID02120AE Default(UID02120AE _Entity)
		{
			_Entity.DELY_CODE = objDefault.getDefault("DELY_CODE", _Entity.DELY_CODE);
			_Entity.DELY_NAME01 = objDefault.getDefault("DELY_NAME01", _Entity.DELY_NAME01);
			_Entity.DELY_ADR01 = objDefault.getDefault("DELY_ADR01", _Entity.DELY_ADR01);
			_Entity.DELY_ADR02 = objDefault.getDefault("DELY_ADR02", _Entity.DELY_ADR02);
			_Entity.DELY_ADR03 = objDefault.getDefault("DELY_ADR03", _Entity.DELY_ADR03);
			_Entity.DELY_ADR04 = objDefault.getDefault("DELY_ADR04", _Entity.DELY_ADR04);
			_Entity.DELY_CONT = objDefault.getDefault("DELY_CONT", _Entity.DELY_CONT);
			_Entity.DELY_FAX = objDefault.getDefault("DELY_FAX", _Entity.DELY_FAX);
			_Entity.CTRY_CODE = objDefault.getDefault("CTRY_CODE", _Entity.CTRY_CODE);
			_Entity.DELY_PORT = objDefault.getDefault("DELY_PORT", _Entity.DELY_PORT);
			_Entity.DELY_TEL = objDefault.getDefault("DELY_TEL", _Entity.DELY_TEL);
			return _Entity ;
		}

		public List<UID02120AE> Default(List<UID02120AE> _Entitys)
		{
			List<UID02120AE> results = new List<UID02120AE>();
			foreach(UID02120AE _Entity in _Entitys)
			{
				results.Add( Default(_Entity) );
			}
			return results;
		}

		/// <summary>
		/// Fills a grid (Wxf) with rows from the configured query QID02120A plus up to three
		/// filters taken from the event data.
		/// </summary>
		public UID02120AE Search(XEventArgs objEventArgs, UID02120AE _Entity)
		{
			if ( ! _DocsPermission.AccessRight("UID02120A", ZZLOGON_ID, "ACCESS") )
			{
				_Entity.Exceptions.Add(new LogisticException("UID02120A", "NotAccessRight", ""));
				return _Entity;
			}
			else
			{
				ZZSQLStatement oZZSQLStatement = new ZZSQLStatement();
				oZZSQLStatement.Trans = this.Trans;
				oZZSQLStatement.UID_CODE = "UID02120A";
				oZZSQLStatement.ZZLiveBlock = this.ZZLiveBlock;
				// Both the statement and the reader are limited to one row more than Top. For
				// example, with Top 20 up to 21 rows are read, and every row read goes into the
				// grid.
				oZZSQLStatement.Restrict = objEventArgs.Top+1;
				oZZSQLStatement.Process("QID02120A");
				ZZQLite oZZQLite = oZZSQLStatement.oZZQLite;
				// The three filter pairs (T1/V1, T2/V2, T3/V3) are appended as extra where
				// clauses, and Make then builds the final SQL from all of them.
				oZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
oZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
oZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
				oZZQLite.Make();
				Dot.StreamObject.QueryRows oQueryRows = new Dot.StreamObject.QueryRows(this.Trans);
				oQueryRows.CommandText = oZZQLite.SQLStatement;
				oQueryRows.Top = objEventArgs.Top+1;
				oQueryRows.Open();
				Wxf objWxf = new Wxf();
				// Grid columns are declared in AttributeMappings order. The row loop below relies
				// on that same order.
				objWxf.XDeclareStart();
				foreach(Dot.StreamObject.AttributeMapping objAttributeMapping in oZZQLite.AttributeMappings)
				{
					objWxf.XDeclare(objAttributeMapping);
				}
				objWxf.XDeclareFinal();
				ZZCOLUMN oZzColumn = new ZZCOLUMN();
				oZzColumn.Trans = this.Trans;
				while ( !oQueryRows.EOF )
				{
					string p_data = "";
					objWxf.AddNew();
					int i = 0;
					// Column values are read by position i, so AttributeMappings order must match
					// the column order of the query result.
					foreach(Dot.StreamObject.AttributeMapping objAttributeMapping in oZZQLite.AttributeMappings)
					{
						object column_value = oQueryRows[i];
						objWxf[objAttributeMapping.Name] = column_value;
						// Loads the column's metadata so PK_COLUMN_BIT tells whether this column
						// is part of the primary key.
						oZzColumn.getDefault(objAttributeMapping.TableName, objAttributeMapping.ColumnName);
						if(oZzColumn.PK_COLUMN_BIT)
						{
							if (p_data != "") p_data += "|";
							// Each key column becomes a Base64-encoded "COLUMN=value" part, and
							// the parts are joined with "|". For example, a row whose only key
							// column is DELY_CODE with value A1 gets a single encoded part for
							// "DELY_CODE=A1".
							p_data += ZZGeneral.Base64Encoder(objAttributeMapping.ColumnName + "=" + column_value);
						}
						i++;
					}
					objWxf.PK_DATA = p_data;
					objWxf.Update();
					oQueryRows.MoveNext();
				}
				oQueryRows.Close();
				_Entity.Wxf = objWxf;
				return _Entity;
			}
		}

		/// <summary>
		/// Loads one DELYTBM record into the entity according to the navigation code in UDEF_CODE.
		/// The first row of the ordered and filtered result is the record shown.
		/// </summary>
		public UID02120AE Retrieves(XEventArgs objEventArgs, UID02120AE _Entity)
		{
			if ( ! _DocsPermission.AccessRight("UID02120A", ZZLOGON_ID, "ACCESS") )
			{
				_Entity.Exceptions.Add(new LogisticException("UID02120A", "NotAccessRight", ""));
				return _Entity;
			}
			else
			{
				List<UID02120AE> results = new List<UID02120AE>();
				// This local variable hides the field of the same name, but objCondition used
				// below is still the shared field.
				Dot.StreamObject.CriteriaRetrieve objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(DELYTBMEntity));
				objRetrieveEntity.Top = objEventArgs.Top;
				objCondition = objRetrieveEntity.NewCondition();
				// The sort direction comes from the ZZOrderByAsc setting. Every case below is
				// expressed relative to it, so flipping the setting mirrors the navigation.
				Boolean BOOL_ASC = _Setting.getBoolean("ZZOrderByAsc", "YES");
				switch(objEventArgs.UDEF_CODE)
				{
	// FIRST sorts in the configured order. LAST sorts in the opposite order, so the first row
	// returned is the last record.
	case "FIRST" : 
		objRetrieveEntity.OrderBy("DELY_CODE", BOOL_ASC); break;
	case "LAST" : 
		objRetrieveEntity.OrderBy("DELY_CODE", ! BOOL_ASC); break;
	// NEXT takes codes strictly beyond the current one in the configured direction. For example,
	// with ascending order and current code "B", the query asks for DELY_CODE > "B" sorted
	// ascending, and the first row is the following code. A non-empty P_DATA is used as the anchor
	// instead of DELY_CODE.
	case "NEXT" : 
		if ( _Entity.P_DATA == "" )
		{
			if ( BOOL_ASC )
				objCondition.GreaterThan("DELY_CODE", _Entity.DELY_CODE);
                
			else
				objCondition.LessThan("DELY_CODE", _Entity.DELY_CODE);
                
		}
		else
		{
			if ( BOOL_ASC )
				objCondition.GreaterThan("DELY_CODE", _Entity.P_DATA);
                
			else
				objCondition.LessThan("DELY_CODE", _Entity.P_DATA);
                
		}
		objRetrieveEntity.OrderBy("DELY_CODE", BOOL_ASC); break;
	// PREV reverses both the comparison and the sort. For example, with ascending order and
	// current code "B", it asks for DELY_CODE < "B" sorted descending, which returns the highest
	// code below "B".
	case "PREV" : 
		if ( BOOL_ASC )
			objCondition.LessThan("DELY_CODE", _Entity.DELY_CODE);
        
		else
			objCondition.GreaterThan("DELY_CODE", _Entity.DELY_CODE);
        
		objRetrieveEntity.OrderBy("DELY_CODE", ! BOOL_ASC); break;
	// CANCEL adds no condition, so it returns the first record in the configured order.
	case "CANCEL" : 
		objRetrieveEntity.OrderBy("DELY_CODE", BOOL_ASC); break;
    // LOOKUP_COLUMN_NAME is a semicolon-separated list. Because a ";" is appended before Split,
    // the array always ends with an empty element; for example, "A;B" becomes "A;B;" and then
    // ["A", "B", ""], so the loop runs three times.
    case "LOOKUP":
    
        Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...["+objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
        Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...["+objEventArgs.Data["LOOKUP_DATA"]);
        string lookup_column_name_list = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
        string lookup_data = objEventArgs.Data["LOOKUP_DATA"];
        lookup_column_name_list = lookup_column_name_list + ";";
        string[] lookup_column_names = lookup_column_name_list.Split(';');
        for (int i=0; i<lookup_column_names.Length; i++)
        {
            string lookup_column_name = lookup_column_names[i];
            Dot.StreamObject.Condition objCondition2;
            // When the event data holds more than one entry, each column's expression goes into
            // its own sub-condition created from objCondition. Otherwise the expression is added
            // directly to objCondition.
            if (objEventArgs.Data.Count > 1)
            {
                objCondition2 = objCondition.NewCondition();
                objCondition2.Expression(lookup_column_name, lookup_data);
            }

            else
                objCondition.Expression(lookup_column_name, lookup_data);
        }
        objRetrieveEntity.OrderBy("DELY_CODE", BOOL_ASC);
		break;

	// ACTIVETAB and unknown codes match the given DELY_CODE exactly. An empty code leaves the
	// query unfiltered.
	case "ACTIVETAB" : 
		if ( _Entity.DELY_CODE != "" ) objCondition.Equals("DELY_CODE", _Entity.DELY_CODE);
		objRetrieveEntity.OrderBy("DELY_CODE", BOOL_ASC ); break;
	default : 
		if ( _Entity.DELY_CODE != "" ) objCondition.Equals("DELY_CODE", _Entity.DELY_CODE);
		objRetrieveEntity.OrderBy("DELY_CODE", BOOL_ASC ); break;
				}
				// Applies the DELYTBM access rules to whatever condition the case built. This
				// relies on TABLE_NAME being DELYTBM, which Initialize sets and Verify restores.
				_DataPermission.AccessCondition(objCondition);
				List<DELYTBMEntity> DELYTBMEntitys = Trans.RetrieveEntitys<DELYTBMEntity>(objRetrieveEntity);
				Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...123456...["+DELYTBMEntitys.Count);
				// An empty result is mapped by code: NEXT gives DataEOF, PREV gives DataBOF, and
				// FIRST or LAST gives DataBlank, each returning early. LOOKUP and ACTIVETAB leave
				// the entity untouched, and of the remaining codes only CANCEL marks the entity
				// Verified.
				if(DELYTBMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
				{
					_Entity.Exceptions.Add(new LogisticException("DELY_CODE", "DataEOF", "DataEOF"));
				return _Entity;
				}
				else if(DELYTBMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
				{
					_Entity.Exceptions.Add(new LogisticException("DELY_CODE", "DataBOF", "DataBOF"));
				return _Entity;
				}
				else if(DELYTBMEntitys.Count == 0 && ( objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST" ))
				{
					_Entity.Exceptions.Add(new LogisticException("DELY_CODE", "DataBlank", "DataBlank"));
				return _Entity;
				}
				else if(DELYTBMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP") 
				{
					
				} 
				else if(DELYTBMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
				{
				
				}
				else if ( DELYTBMEntitys.Count == 0 ) 
				{
					if (objEventArgs.UDEF_CODE == "CANCEL") _Entity.DATA_STATUS_CODE = "Verified";
				}
				else
				{
				// Only the first row is used. The stored audit fields and security codes are
				// copied back alongside the data fields.
				DELYTBMEntity objDELYTBMEntity = DELYTBMEntitys[0];
				Dot.StreamObject.ZZTrace.IXLELIN_DEBUG_LOG = true;
				_Entity.DELY_CODE = objDELYTBMEntity.DELY_CODE;
				_Entity.DELY_NAME01 = objDELYTBMEntity.DELY_NAME01;
				_Entity.DELY_ADR01 = objDELYTBMEntity.DELY_ADR01;
				_Entity.DELY_ADR02 = objDELYTBMEntity.DELY_ADR02;
				_Entity.DELY_ADR03 = objDELYTBMEntity.DELY_ADR03;
				_Entity.DELY_ADR04 = objDELYTBMEntity.DELY_ADR04;
				_Entity.DELY_CONT = objDELYTBMEntity.DELY_CONT;
				_Entity.DELY_FAX = objDELYTBMEntity.DELY_FAX;
				_Entity.CTRY_CODE = objDELYTBMEntity.CTRY_CODE;
				_Entity.DELY_PORT = objDELYTBMEntity.DELY_PORT;
				_Entity.DELY_TEL = objDELYTBMEntity.DELY_TEL;
					_Entity.UZADD_DATE = _Convert.ToDateTimeString(objDELYTBMEntity.ZADD_DATE);
					_Entity.UZADD_USER = objDELYTBMEntity.ZADD_USER;
					_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objDELYTBMEntity.ZCHG_DATE);
					_Entity.UZCHG_USER = objDELYTBMEntity.ZCHG_USER;
					_Entity.USECURITY_CODE1 = objDELYTBMEntity.ZSECURITY_CODE1;
					_Entity.USECURITY_CODE2 = objDELYTBMEntity.ZSECURITY_CODE2;
					_Entity.USECURITY_CODE3 = objDELYTBMEntity.ZSECURITY_CODE3;
					_Entity.USECURITY_CODE4 = objDELYTBMEntity.ZSECURITY_CODE4;
					_Entity.USECURITY_CODE5 = objDELYTBMEntity.ZSECURITY_CODE5;
					_Entity.USECURITY_CODE6 = objDELYTBMEntity.ZSECURITY_CODE6;
				_Entity.DATA_STATUS_CODE = "Verified";
				}
				return _Entity;
			}
		}

		/// <summary>
		/// Inserts a new record after the ADDNEW right check, Verify, and a duplicate-key check.
		/// </summary>
		public UID02120AE AddNew(UID02120AE _Entity)
		{
			if ( ! _DocsPermission.AccessRight("UID02120A", ZZLOGON_ID, "ADDNEW") )
			{
				_Entity.Exceptions.Add(new LogisticException("UID02120A", "NotAddnewRight", ""));
				return _Entity;
			}
			else
			{
				// ATVT_CODE is set before Verify runs, so it already holds ADDNEW while validation
				// is in progress.
				_Entity.ATVT_CODE = "ADDNEW";
				_Entity = Verify(_Entity);
				if(_Entity.Exceptions.Count>0 ) 
				{
					return _Entity;
				}
				else
				{
					DELYTBMEntity objDELYTBMEntity = new DELYTBMEntity();
					ZZHDKeyLib oZZHDKeyLib = new ZZHDKeyLib();
					oZZHDKeyLib.Trans = this.Trans;
					
					objDELYTBMEntity.DELY_CODE = _Entity.DELY_CODE;
					// Looks the row up by key. Verified being true means a record with this code
					// already exists, which is reported as DataExist.
					Trans.RetrieveEntity(objDELYTBMEntity);
					if(objDELYTBMEntity.Verified)
					{
						_Entity.Exceptions.Add(new LogisticException("DELY_CODE", "DataExist", _Entity.DELY_CODE));
						return _Entity;
					}
					objDELYTBMEntity.ZADD_DATE = DateTime.Now;
					objDELYTBMEntity.ZADD_USER = ZZLOGON_ID;
					_DataPermission.TABLE_NAME = "DELYTBM";
					// Recomputes the access rights for DELYTBM so the security codes and security
					// right stamped on the new row come from the current ACCESS_AUTH.
					_DataPermission.DataAccessRight();
					objDELYTBMEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
					objDELYTBMEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
					objDELYTBMEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
					objDELYTBMEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
					objDELYTBMEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
					objDELYTBMEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
					objDELYTBMEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
					_Entity.UZADD_DATE = _Convert.ToDateTimeString(objDELYTBMEntity.ZADD_DATE);
					_Entity.UZADD_USER = objDELYTBMEntity.ZADD_USER;
					// The change date and user are copied from the new entity as they stand, since
					// nothing in this method sets them.
					_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objDELYTBMEntity.ZCHG_DATE);
					_Entity.UZCHG_USER = objDELYTBMEntity.ZCHG_USER;
					_Entity.USECURITY_CODE1 = objDELYTBMEntity.ZSECURITY_CODE1;
					_Entity.USECURITY_CODE2 = objDELYTBMEntity.ZSECURITY_CODE2;
					_Entity.USECURITY_CODE3 = objDELYTBMEntity.ZSECURITY_CODE3;
					_Entity.USECURITY_CODE4 = objDELYTBMEntity.ZSECURITY_CODE4;
					_Entity.USECURITY_CODE5 = objDELYTBMEntity.ZSECURITY_CODE5;
					_Entity.USECURITY_CODE6 = objDELYTBMEntity.ZSECURITY_CODE6;
					objDELYTBMEntity.DELY_CODE = _Entity.DELY_CODE;
					objDELYTBMEntity.DELY_NAME01 = _Entity.DELY_NAME01;
					objDELYTBMEntity.DELY_ADR01 = _Entity.DELY_ADR01;
					objDELYTBMEntity.DELY_ADR02 = _Entity.DELY_ADR02;
					objDELYTBMEntity.DELY_ADR03 = _Entity.DELY_ADR03;
					objDELYTBMEntity.DELY_ADR04 = _Entity.DELY_ADR04;
					objDELYTBMEntity.DELY_CONT = _Entity.DELY_CONT;
					objDELYTBMEntity.DELY_FAX = _Entity.DELY_FAX;
					objDELYTBMEntity.CTRY_CODE = _Entity.CTRY_CODE;
					objDELYTBMEntity.DELY_PORT = _Entity.DELY_PORT;
					objDELYTBMEntity.DELY_TEL = _Entity.DELY_TEL;
					Trans.SaveChanges(objDELYTBMEntity);
					_Entity.DATA_STATUS_CODE = "Verified";
					return _Entity;
				}
			}
		}

		/// <summary>
		/// Updates an existing record after the UPDATE right check and Verify.
		/// </summary>
		public UID02120AE Update(UID02120AE _Entity)
		{
			if ( ! _DocsPermission.AccessRight("UID02120A", ZZLOGON_ID, "UPDATE") )
			{
				_Entity.Exceptions.Add(new LogisticException("UID02120A", "NotUpdateRight", ""));
				return _Entity;
			}
			else
			{
				_Entity.ATVT_CODE = "UPDATE";
				// Verify also reports an empty code, so an empty DELY_CODE ends up with two
				// DataMiss entries.
				if(_Entity.DELY_CODE == "")
				{
					_Entity.Exceptions.Add(new LogisticException("DELY_CODE", "DataMiss", ""));
				}
				_Entity = Verify(_Entity);
				if(_Entity.Exceptions.Count>0 ) 
				{
					return _Entity;
				}
				else
				{
				objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(DELYTBMEntity));
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("DELY_CODE", _Entity.DELY_CODE);
				// The lookup goes through the update permission rules. A null result and an
				// unverified row are both reported as DataNotFd.
				_DataPermission.UpdateCondition(objCondition);
				EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity);
				if(objEntity != null)
				{
					DELYTBMEntity objDELYTBMEntity = (DELYTBMEntity)objEntity;
					if(objDELYTBMEntity.Verified)
					{
				// Only the change stamp and the data fields are written. The add date, add user
				// and security codes keep their stored values.
				objDELYTBMEntity.ZCHG_DATE = DateTime.Now;
				objDELYTBMEntity.ZCHG_USER = ZZLOGON_ID;
				objDELYTBMEntity.DELY_CODE = _Entity.DELY_CODE;
				objDELYTBMEntity.DELY_NAME01 = _Entity.DELY_NAME01;
				objDELYTBMEntity.DELY_ADR01 = _Entity.DELY_ADR01;
				objDELYTBMEntity.DELY_ADR02 = _Entity.DELY_ADR02;
				objDELYTBMEntity.DELY_ADR03 = _Entity.DELY_ADR03;
				objDELYTBMEntity.DELY_ADR04 = _Entity.DELY_ADR04;
				objDELYTBMEntity.DELY_CONT = _Entity.DELY_CONT;
				objDELYTBMEntity.DELY_FAX = _Entity.DELY_FAX;
				objDELYTBMEntity.CTRY_CODE = _Entity.CTRY_CODE;
				objDELYTBMEntity.DELY_PORT = _Entity.DELY_PORT;
				objDELYTBMEntity.DELY_TEL = _Entity.DELY_TEL;
					Trans.SaveChanges(objDELYTBMEntity);
					// The audit fields are read back after SaveChanges, so the entity shows the
					// new change date and user.
					_Entity.UZADD_DATE = _Convert.ToDateTimeString(objDELYTBMEntity.ZADD_DATE);
					_Entity.UZADD_USER = objDELYTBMEntity.ZADD_USER;
					_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objDELYTBMEntity.ZCHG_DATE);
					_Entity.UZCHG_USER = objDELYTBMEntity.ZCHG_USER;
					_Entity.USECURITY_CODE1 = objDELYTBMEntity.ZSECURITY_CODE1;
					_Entity.USECURITY_CODE2 = objDELYTBMEntity.ZSECURITY_CODE2;
					_Entity.USECURITY_CODE3 = objDELYTBMEntity.ZSECURITY_CODE3;
					_Entity.USECURITY_CODE4 = objDELYTBMEntity.ZSECURITY_CODE4;
					_Entity.USECURITY_CODE5 = objDELYTBMEntity.ZSECURITY_CODE5;
					_Entity.USECURITY_CODE6 = objDELYTBMEntity.ZSECURITY_CODE6;
					_Entity.DATA_STATUS_CODE = "Verified";
					}
					else
					{
					_Entity.Exceptions.Add(new LogisticException("DELY_CODE", "DataNotFd", ""));
					}
				}
				else
				{
					_Entity.Exceptions.Add(new LogisticException("DELY_CODE", "DataNotFd", ""));
				}
					return _Entity;
				}
			}
		}

		/// <summary>
		/// Deletes a record after the DELETE right check. Unlike AddNew and Update, it does not run
		/// Verify and only requires a non-empty code.
		/// </summary>
		public UID02120AE Delete(UID02120AE _Entity)
		{
			if ( ! _DocsPermission.AccessRight("UID02120A", ZZLOGON_ID, "DELETE") )
			{
				_Entity.Exceptions.Add(new LogisticException("UID02120A", "NotDeleteRight", ""));
				return _Entity;
			}
			else
			{
				_Entity.ATVT_CODE = "DELETE";
				if(_Entity.DELY_CODE == "")
				{
					_Entity.Exceptions.Add(new LogisticException("DELY_CODE", "DataMiss", ""));
					return _Entity;
				}
				else
				{
				objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(DELYTBMEntity));
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("DELY_CODE", _Entity.DELY_CODE);
				// The delete permission rules limit which row can be found. A missing or
				// unverified row is reported as DataNotFd and nothing is deleted.
				_DataPermission.DeleteCondition(objCondition);
				EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity);
				if(objEntity != null)
				{
					if(objEntity.Verified)
					{
						Trans.DeleteEntity(objEntity);
					}
					else
					{
					_Entity.Exceptions.Add(new LogisticException("DELY_CODE", "DataNotFd", ""));
						return _Entity;
					}
				}
				else
				{
					_Entity.Exceptions.Add(new LogisticException("DELY_CODE", "DataNotFd", ""));
				}
					return _Entity;
				}
			}
		}

		/// <summary>
		/// Returns the entity unchanged. cMethod is not read.
		/// </summary>
		public UID02120AE UserDefine(XEventArgs cMethod, UID02120AE _Entity)
		{
			return _Entity;
		}

	}
}
