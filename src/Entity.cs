/*
 * Describes rows of three tables as entity classes that derive from EntityObject. Each public
 * property carries an AttributeMapping that names its table and column, and each column name
 * matches its property's name. DELYTBMEntity maps a wide row of text columns, two date columns and
 * one integer column, while CTRYTBMEntity and PORTBLMEntity each map a single code column.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity {
	//DELYTBM
	public class DELYTBMEntity : EntityObject {
		/// <summary>
		/// Every string property here starts as an empty string, so a new entity holds "" rather
		/// than null in each text column until a value is set.
		/// </summary>
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_CODE")]
		public string DELY_CODE { get; set; } = "";
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_NAME01")]
		public string DELY_NAME01 { get; set; } = "";
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_ADR01")]
		public string DELY_ADR01 { get; set; } = "";
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_ADR02")]
		public string DELY_ADR02 { get; set; } = "";
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_ADR03")]
		public string DELY_ADR03 { get; set; } = "";
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_ADR04")]
		public string DELY_ADR04 { get; set; } = "";
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_CONT")]
		public string DELY_CONT { get; set; } = "";
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_FAX")]
		public string DELY_FAX { get; set; } = "";
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "CTRY_CODE")]
		public string CTRY_CODE { get; set; } = "";
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_PORT")]
		public string DELY_PORT { get; set; } = "";
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "DELY_TEL")]
		public string DELY_TEL { get; set; } = "";
		/// <summary>
		/// ZADD_DATE and ZCHG_DATE have no initializer, so on a new entity they hold
		/// DateTime.MinValue until they are set.
		/// </summary>
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "ZADD_DATE")]
		public DateTime ZADD_DATE { get; set; }
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "ZADD_USER")]
		public string ZADD_USER { get; set; } = "";
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "ZCHG_DATE")]
		public DateTime ZCHG_DATE { get; set; }
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "ZCHG_USER")]
		public string ZCHG_USER { get; set; } = "";
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "ZSECURITY_CODE1")]
		public string ZSECURITY_CODE1 { get; set; } = "";
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "ZSECURITY_CODE2")]
		public string ZSECURITY_CODE2 { get; set; } = "";
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "ZSECURITY_CODE3")]
		public string ZSECURITY_CODE3 { get; set; } = "";
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "ZSECURITY_CODE4")]
		public string ZSECURITY_CODE4 { get; set; } = "";
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "ZSECURITY_CODE5")]
		public string ZSECURITY_CODE5 { get; set; } = "";
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "ZSECURITY_CODE6")]
		public string ZSECURITY_CODE6 { get; set; } = "";
		/// <summary>
		/// ZSECURITY_RIGHT is the only integer column, and it starts at 0 on a new entity.
		/// </summary>
		[AttributeMapping(TableName = "DELYTBM", ColumnName = "ZSECURITY_RIGHT")]
		public int ZSECURITY_RIGHT { get; set; }
	}

	//CTRYTBM
	public class CTRYTBMEntity : EntityObject {
		/// <summary>
		/// This CTRY_CODE is mapped to table CTRYTBM, so it is a different column from the
		/// CTRY_CODE of DELYTBM, which only shares its name.
		/// </summary>
		[AttributeMapping(TableName = "CTRYTBM", ColumnName = "CTRY_CODE")]
		public string CTRY_CODE { get; set; } = "";
	}

	//PORTBLM
	public class PORTBLMEntity : EntityObject {
		/// <summary>
		/// PORTBLMEntity maps only PORT_CODE, so an instance carries no other column of PORTBLM.
		/// </summary>
		[AttributeMapping(TableName = "PORTBLM", ColumnName = "PORT_CODE")]
		public string PORT_CODE { get; set; } = "";
	}
}
