/*
 * Defines a catalogue of fixed column layouts, each an ordered list of column names paired with
 * .NET types, stored in public static fields of DataTableHelper. Each layout is a
 * TableValueParameter that wraps a TvpColumn array built once, when the class's static field
 * initializers run. Most field names spell out their column types from left to right, and the
 * columns get generic numbered names. A few fields are named after specific tables and carry their
 * own column names. The file only declares these layouts; for any reader, the column order, the
 * name strings and the types are the whole content.
 */
using System;

namespace com.dranelio.data
{
    /// <summary>
    /// Holds data only and has no methods. The fields are not readonly, so an assignment to one of
    /// them replaces that layout for every later reader. Reading a field copies the struct, but the
    /// copy still points at the same TvpColumn array, so a change to an element of Columns is seen
    /// through every copy.
    /// </summary>
    public static class DataTableHelper
    {
        /// <summary>
        /// Pattern for the generic layouts: each token in the field name becomes one column, in the
        /// same order. INT becomes an int column IDn, CHAR a string LABELn, BIT a byte BITn,
        /// DATETIME a DateTime DATEn, and FLOAT a VALUEn column. For example, TVP_INT_INT_CHAR
        /// gives ID1, ID2, LABEL1. This layout is the one-token case: a single string column,
        /// LABEL1.
        /// </summary>
        public static TableValueParameter TVP_CHAR =
            new TableValueParameter( new[] {
                new TvpColumn("LABEL1", typeof(string)) });

        /// <summary>
        /// Two string columns. The numbering counts within each kind of column, so the second CHAR
        /// becomes LABEL2.
        /// </summary>
        public static TableValueParameter TVP_CHAR_CHAR =
            new TableValueParameter( new[] {
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("LABEL2", typeof(string)) });

        /// <summary>
        /// The BIT token maps to a byte column, not bool, named BIT1 and placed ahead of LABEL1.
        /// </summary>
        public static TableValueParameter TVP_BIT_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("BIT1", typeof(byte)),
                new TvpColumn("LABEL1", typeof(string))});

        /// <summary>
        /// Numbering restarts for each kind of column: BIT1 and BIT2 come first, then the first int
        /// is ID1 rather than ID3, then LABEL1.
        /// </summary>
        public static TableValueParameter TVP_BIT_BIT_INT_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("BIT1", typeof(byte)),
                new TvpColumn("BIT2", typeof(byte)),
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("LABEL1", typeof(string))});

        /// <summary>
        /// The single-int layout, one column ID1.
        /// </summary>
        public static TableValueParameter TVP_INT =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)) });

        /// <summary>
        /// ID1 then LABEL1. The extra spaces in the argument lists are layout only and do not
        /// change the names.
        /// </summary>
        public static TableValueParameter TVP_INT_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1",    typeof(int)),
                new TvpColumn("LABEL1", typeof(string)) });

        /// <summary>
        /// Three columns in token order: ID1 as int, LABEL1 as string, and DATE1 as DateTime from
        /// the DATETIME token.
        /// </summary>
        public static TableValueParameter TVP_INT_CHAR_DATETIME =
            new TableValueParameter(new[] {
                new TvpColumn("ID1",    typeof(int)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("DATE1",  typeof(DateTime))
            });

        /// <summary>
        /// One int followed by two strings, LABEL1 and LABEL2.
        /// </summary>
        public static TableValueParameter TVP_INT_CHAR_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("LABEL2", typeof(string))});

        /// <summary>
        /// ID1 plus LABEL1 to LABEL3, four columns.
        /// </summary>
        public static TableValueParameter TVP_INT_CHAR_CHAR_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("LABEL2", typeof(string)),
                new TvpColumn("LABEL3", typeof(string))});

        /// <summary>
        /// ID1 plus LABEL1 to LABEL4, five columns in all.
        /// </summary>
        public static TableValueParameter TVP_INT_CHAR_CHAR_CHAR_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("LABEL2", typeof(string)),
                new TvpColumn("LABEL3", typeof(string)),
                new TvpColumn("LABEL4", typeof(string))});

        /// <summary>
        /// ID1 plus LABEL1 to LABEL5, six columns; this is the longest run of string columns after
        /// a single int.
        /// </summary>
        public static TableValueParameter TVP_INT_CHAR_CHAR_CHAR_CHAR_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("LABEL2", typeof(string)),
                new TvpColumn("LABEL3", typeof(string)),
                new TvpColumn("LABEL4", typeof(string)),
                new TvpColumn("LABEL5", typeof(string))});

        /// <summary>
        /// Two int columns, ID1 and ID2, with no string column.
        /// </summary>
        public static TableValueParameter TVP_INT_INT =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int))});

        /// <summary>
        /// ID1, ID2, then LABEL1.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("LABEL1", typeof(string))});

        /// <summary>
        /// Two ints and two strings, in that order.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_CHAR_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("LABEL2", typeof(string))});

        /// <summary>
        /// Two ints then LABEL1 to LABEL3.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_CHAR_CHAR_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("LABEL2", typeof(string)),
                new TvpColumn("LABEL3", typeof(string))});

        /// <summary>
        /// Two ints then LABEL1 to LABEL4, six columns.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_CHAR_CHAR_CHAR_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("LABEL2", typeof(string)),
                new TvpColumn("LABEL3", typeof(string)),
                new TvpColumn("LABEL4", typeof(string))});

        /// <summary>
        /// Two ints then LABEL1 to LABEL5, seven columns.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_CHAR_CHAR_CHAR_CHAR_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("LABEL2", typeof(string)),
                new TvpColumn("LABEL3", typeof(string)),
                new TvpColumn("LABEL4", typeof(string)),
                new TvpColumn("LABEL5", typeof(string))});


        /// <summary>
        /// The DATETIME token comes last in the name, so DATE1 is the fourth column, after LABEL1.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_CHAR_DATETIME =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("DATE1", typeof(DateTime))});

       /// <summary>
       /// ID1, ID2, DATE1, with no string column.
       /// </summary>
       public static TableValueParameter TVP_INT_INT_DATETIME =
            new TableValueParameter(new[] {
                new TvpColumn("ID1",   typeof(int)),
                new TvpColumn("ID2",   typeof(int)),
                new TvpColumn("DATE1", typeof(DateTime))});

        /// <summary>
        /// Two DateTime columns, DATE1 and DATE2, follow the two ints.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_DATETIME_DATETIME =
            new TableValueParameter(new[] {
                new TvpColumn("ID1",   typeof(int)),
                new TvpColumn("ID2",   typeof(int)),
                new TvpColumn("DATE1", typeof(DateTime)),
                new TvpColumn("DATE2", typeof(DateTime))});

        /// <summary>
        /// Three int columns, ID1 to ID3.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int))});

        /// <summary>
        /// Three ints then one string, four columns.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("LABEL1", typeof(string))});

        /// <summary>
        /// ID1 to ID3 then LABEL1 and LABEL2.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_CHAR_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("LABEL2", typeof(string))});

        /// <summary>
        /// ID1 to ID3 then DATE1.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_DATETIME =
            new TableValueParameter(new[] {
                new TvpColumn("ID1",   typeof(int)),
                new TvpColumn("ID2",   typeof(int)),
                new TvpColumn("ID3",   typeof(int)),
                new TvpColumn("DATE1", typeof(DateTime))});

        /// <summary>
        /// ID1 to ID3 then DATE1 and DATE2, five columns.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_DATETIME_DATETIME =
            new TableValueParameter(new[] {
                new TvpColumn("ID1",   typeof(int)),
                new TvpColumn("ID2",   typeof(int)),
                new TvpColumn("ID3",   typeof(int)),
                new TvpColumn("DATE1", typeof(DateTime)),
                new TvpColumn("DATE2", typeof(DateTime))});

        /// <summary>
        /// Four int columns, ID1 to ID4.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_INT =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("ID4", typeof(int))});

        /// <summary>
        /// ID1 to ID4 then LABEL1.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_INT_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("ID4", typeof(int)),
                new TvpColumn("LABEL1", typeof(string))});

        /// <summary>
        /// ID1 to ID4 then LABEL1 and LABEL2.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_INT_CHAR_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("ID4", typeof(int)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("LABEL2", typeof(string))});

        /// <summary>
        /// ID1 to ID4 then LABEL1 to LABEL3, seven columns.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_INT_CHAR_CHAR_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("ID4", typeof(int)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("LABEL2", typeof(string)),
                new TvpColumn("LABEL3", typeof(string))});

        /// <summary>
        /// ID1 to ID4 then LABEL1 to LABEL4, eight columns.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_INT_CHAR_CHAR_CHAR_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("ID4", typeof(int)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("LABEL2", typeof(string)),
                new TvpColumn("LABEL3", typeof(string)),
                new TvpColumn("LABEL4", typeof(string))});

        /// <summary>
        /// Five int columns, ID1 to ID5.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_INT_INT =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("ID4", typeof(int)),
                new TvpColumn("ID5", typeof(int))});

        /// <summary>
        /// Here FLOAT maps to a double column, VALUE1. It sits between ID5 and LABEL1, as the token
        /// order requires.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_INT_INT_FLOAT_CHAR_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("ID4", typeof(int)),
                new TvpColumn("ID5", typeof(int)),
                new TvpColumn("VALUE1", typeof(double)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("LABEL2", typeof(string))});

        /// <summary>
        /// Ten columns: ID1 to ID6, then VALUE1 and VALUE2 as double, then LABEL1 and LABEL2.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_INT_INT_INT_FLOAT_FLOAT_CHAR_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("ID4", typeof(int)),
                new TvpColumn("ID5", typeof(int)),
                new TvpColumn("ID6", typeof(int)),
                new TvpColumn("VALUE1", typeof(double)),
                new TvpColumn("VALUE2", typeof(double)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("LABEL2", typeof(string))});

        /// <summary>
        /// The byte column BIT1 comes first, then ID1 to ID6, then LABEL1, matching the
        /// left-to-right tokens.
        /// </summary>
        public static TableValueParameter TVP_BIT_INT_INT_INT_INT_INT_INT_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("BIT1", typeof(byte)),
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("ID4", typeof(int)),
                new TvpColumn("ID5", typeof(int)),
                new TvpColumn("ID6", typeof(int)),
                new TvpColumn("LABEL1", typeof(string))});

        /// <summary>
        /// A table-specific layout with eleven columns: seven int, one string and three DateTime.
        /// Its names do not follow the IDn/LABELn pattern, so a consumer matching on names must use
        /// these exact strings.
        /// </summary>
        public static TableValueParameter TVP_ZSPL_STORY_PRIORITY_LIST =
            new TableValueParameter(new[] {
                new TvpColumn("STO_ID"                , typeof(int)),
                new TvpColumn("PRI_ID"                , typeof(int)),
                new TvpColumn("PAR_CODE_CH"           , typeof(string)),
                new TvpColumn("SPL_ENDDATE_DT"        , typeof(DateTime)),
                new TvpColumn("SPL_VISIBILITYSTART_DT", typeof(DateTime)),
                new TvpColumn("SPL_VISIBILITYEND_DT"  , typeof(DateTime)),
                new TvpColumn("RUB_ID"                , typeof(int)),
                new TvpColumn("SPO_ID"                , typeof(int)),
                new TvpColumn("SPE_ID"                , typeof(int)),
                new TvpColumn("FAM_ID"                , typeof(int)),
                new TvpColumn("SPR_FIXED_POSITION_NU" , typeof(int))});

        /// <summary>
        /// Seven columns. The first, STL_ORDER_NU, is typed byte and the last is bool. A name
        /// suffix does not settle the type: SPR_FIXED_POSITION_NU above is int, and PIR_RESULT_NU
        /// below is double.
        /// </summary>
        public static TableValueParameter TVP_ZSTL_STORY_LINKS =
            new TableValueParameter(new[] {
                new TvpColumn("STL_ORDER_NU"         , typeof(byte)),
                new TvpColumn("STL_LINKTYPE_CH"      , typeof(string)),
                new TvpColumn("STL_LINKEDID_NU"      , typeof(int)),
                new TvpColumn("STL_URL_CH"           , typeof(string)),
                new TvpColumn("STL_LABEL_CH"         , typeof(string)),
                new TvpColumn("STL_HIGHLIGHTTYPE_CH" , typeof(string)),
                new TvpColumn("STL_ISPASSTHROUGH_BL" , typeof(bool))});

        /// <summary>
        /// Seven columns: two int, three double and two string. Each numeric result and its string
        /// counterpart sit next to each other, in the order written.
        /// </summary>
        public static TableValueParameter TVP_ZPIR_POS_IN_RANKING =
            new TableValueParameter(new[] {
                new TvpColumn("REF_ID"              , typeof(int)),
                new TvpColumn("PIR_POSITION_NU"     , typeof(int)),
                new TvpColumn("PIR_RESULT_NU"       , typeof(double)),
                new TvpColumn("PIR_RESULT_CH"       , typeof(string)),
                new TvpColumn("PIR_ANNEXERESULT_NU" , typeof(double)),
                new TvpColumn("PIR_ANNEXERESULT_CH" , typeof(string)),
                new TvpColumn("PIR_POINTS_NU"       , typeof(double))});

        /// <summary>
        /// ID1 to ID5 then LABEL1, six columns.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_INT_INT_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("ID4", typeof(int)),
                new TvpColumn("ID5", typeof(int)),
                new TvpColumn("LABEL1", typeof(string))});

        /// <summary>
        /// ID1 to ID3 then LABEL1 to LABEL4, seven columns.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_CHAR_CHAR_CHAR_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("LABEL2", typeof(string)),
                new TvpColumn("LABEL3", typeof(string)),
                new TvpColumn("LABEL4", typeof(string))});

        /// <summary>
        /// Five columns, ending with two bool columns.
        /// </summary>
        public static TableValueParameter TVP_ZSPD_STORY_PUBLICATION_DISPLAY =
            new TableValueParameter(new[] {
                new TvpColumn("STO_ID"              , typeof(int)),
                new TvpColumn("PAR_CODE_CH"         , typeof(string)),
                new TvpColumn("FOR_ID"              , typeof(int)),
                new TvpColumn("HIDE_BREADCRUMB_BL"  , typeof(bool)),
                new TvpColumn("TWINNED_BL"          , typeof(bool))});

        /// <summary>
        /// The widest table-specific layout, with fifteen columns. NAME_TYP_ID is the only short
        /// column in the file. The name strings are used exactly as written, character for
        /// character.
        /// </summary>
        public static TableValueParameter TVP_ZMNI_MENU_ITEM =
            new TableValueParameter(new[] {
                new TvpColumn("MNI_ID"                , typeof(int)),
                new TvpColumn("NAME_CH"               , typeof(string)),
                new TvpColumn("NAME_NETSPORT_ID"      , typeof(int)),
                new TvpColumn("NAME_TYP_ID"           , typeof(short)),
                new TvpColumn("PARENT_ID"             , typeof(int)),
                new TvpColumn("DEPTH_NU"              , typeof(int)),
                new TvpColumn("ORDER_NU"              , typeof(int)),
                new TvpColumn("LABEL_VALIDATE_BL"     , typeof(bool)),
                new TvpColumn("LAST_MODIFIED_USL_ID"  , typeof(int)),
                new TvpColumn("VERTICAL_BL"           , typeof(bool)),
                new TvpColumn("HORIZONTAL_BL"         , typeof(bool)),
                new TvpColumn("OPENWINDOW_BL"         , typeof(bool)),
                new TvpColumn("LNK_TYPE_CH"           , typeof(string)),
                new TvpColumn("LNK_URL_CH"            , typeof(string)),
                new TvpColumn("MNI_STANDING_BL,"      , typeof(bool))});

        /// <summary>
        /// Ten columns: ID1 to ID9 then LABEL1.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_INT_INT_INT_INT_INT_INT_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("ID4", typeof(int)),
                new TvpColumn("ID5", typeof(int)),
                new TvpColumn("ID6", typeof(int)),
                new TvpColumn("ID7", typeof(int)),
                new TvpColumn("ID8", typeof(int)),
                new TvpColumn("ID9", typeof(int)),
                new TvpColumn("LABEL1", typeof(string))});

        /// <summary>
        /// Eleven columns. The numbering reaches two digits with ID10, without padding, before
        /// LABEL1.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_INT_INT_INT_INT_INT_INT_INT_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("ID4", typeof(int)),
                new TvpColumn("ID5", typeof(int)),
                new TvpColumn("ID6", typeof(int)),
                new TvpColumn("ID7", typeof(int)),
                new TvpColumn("ID8", typeof(int)),
                new TvpColumn("ID9", typeof(int)),
                new TvpColumn("ID10", typeof(int)),
                new TvpColumn("LABEL1", typeof(string))});

        /// <summary>
        /// Seven int columns, ID1 to ID7, with no string column.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_INT_INT_INT_INT =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("ID4", typeof(int)),
                new TvpColumn("ID5", typeof(int)),
                new TvpColumn("ID6", typeof(int)),
                new TvpColumn("ID7", typeof(int))});

        /// <summary>
        /// ID1 to ID5 then LABEL1 and LABEL2.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_INT_INT_CHAR_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("ID4", typeof(int)),
                new TvpColumn("ID5", typeof(int)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("LABEL2", typeof(string))});

        /// <summary>
        /// Guid columns use the prefix G rather than ID. This layout has the single column G1.
        /// </summary>
        public static TableValueParameter TVP_GUID =
            new TableValueParameter(new[] {
                new TvpColumn("G1", typeof(Guid)) });

        /// <summary>
        /// Two Guid columns, G1 and G2.
        /// </summary>
        public static TableValueParameter TVP_GUID_GUID =
            new TableValueParameter(new[] {
                new TvpColumn("G1", typeof(Guid)),
                new TvpColumn("G2", typeof(Guid)) });

        /// <summary>
        /// FLOAT maps to double here too: ID1 to ID3, then VALUE1, then LABEL1.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_FLOAT_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("VALUE1", typeof(double)),
                new TvpColumn("LABEL1", typeof(string))});

        /// <summary>
        /// ID1 to ID5 then LABEL1 to LABEL4, nine columns.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_INT_INT_CHAR_CHAR_CHAR_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("ID4", typeof(int)),
                new TvpColumn("ID5", typeof(int)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("LABEL2", typeof(string)),
                new TvpColumn("LABEL3", typeof(string)),
                new TvpColumn("LABEL4", typeof(string))});

        /// <summary>
        /// ID1 to ID3 then LABEL1 to LABEL3, six columns.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_CHAR_CHAR_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("LABEL2", typeof(string)),
                new TvpColumn("LABEL3", typeof(string))});
        /// <summary>
        /// ID1 to ID6 then LABEL1, seven columns.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_INT_INT_INT_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("ID4", typeof(int)),
                new TvpColumn("ID5", typeof(int)),
                new TvpColumn("ID6", typeof(int)),
                new TvpColumn("LABEL1", typeof(string))});
        /// <summary>
        /// This is the only layout whose FLOAT column VALUE1 is typed float rather than double.
        /// BIGINT maps to long for VALUE2. Ten columns in all.
        /// </summary>
        public static TableValueParameter TVP_INT_INT_INT_INT_FLOAT_BIGINT_CHAR_CHAR_CHAR_CHAR =
            new TableValueParameter(new[] {
                new TvpColumn("ID1", typeof(int)),
                new TvpColumn("ID2", typeof(int)),
                new TvpColumn("ID3", typeof(int)),
                new TvpColumn("ID4", typeof(int)),
                new TvpColumn("VALUE1", typeof(float)),
                new TvpColumn("VALUE2", typeof(long)),
                new TvpColumn("LABEL1", typeof(string)),
                new TvpColumn("LABEL2", typeof(string)),
                new TvpColumn("LABEL3", typeof(string)),
                new TvpColumn("LABEL4", typeof(string))});
    }

    /// <summary>
    /// A value type that holds only a reference to the column array. Copies share that array, and
    /// default(TableValueParameter) has Columns set to null.
    /// </summary>
    public struct TableValueParameter
    {

        /// <summary>
        /// The array order is the column order. It is a public mutable field, so elements can be
        /// replaced after construction.
        /// </summary>
        public TvpColumn[] Columns;

        /// <summary>
        /// Stores the given array as is, with no check or copy. A null or empty array is accepted,
        /// and the caller keeps a live reference to the stored array.
        /// </summary>
        public TableValueParameter(TvpColumn[] columns)
        {
            Columns = columns;
        }

    }

    /// <summary>
    /// A name and type pair describing one column. default(TvpColumn) leaves both fields null.
    /// </summary>
    public struct TvpColumn
    {

        /// <summary>
        /// The column name exactly as supplied; nothing trims it or checks it for uniqueness within
        /// a layout.
        /// </summary>
        public string ColumnName;
        /// <summary>
        /// A runtime Type object such as typeof(int) or typeof(Guid); any Type is accepted.
        /// </summary>
        public Type ColumnType;

        /// <summary>
        /// Performs no validation, so a null name or null type is stored unchanged.
        /// </summary>
        public TvpColumn(string name, Type type)
        {
            ColumnName = name;
            ColumnType = type;
        }

    }

}
