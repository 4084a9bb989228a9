/*
 * Stored customisation for one report column, with every option nullable;
 * ReportHelper.ConvertObject turns it into a ReportSetting and fills defaults for nulls.
 */
namespace Solvemex.MS.Common.Models.Report
{
    public class ReportCustomize
    {
        public string? ColumnName { get; set; }
        public string? FontColor { get; set; }
        public string? BackColor { get; set; }
        public string? ColumnTitle { get; set; }
        /// <summary>
        /// eYesNo code; null counts as shown.
        /// </summary>
        public int? eShowColumn { get; set; }
        public int? ColumnSrNo { get; set; }
        public decimal? FontSize { get; set; }
        /// <summary>
        /// Only the eFontStyle.Bold code affects the conversion.
        /// </summary>
        public int? eFontStyle { get; set; }
        public int? SortOrder { get; set; }
        public int? eSortDirection { get; set; }
        public int? eAlignment { get; set; }
        public int? eHeaderAlignment { get; set; }
        public int? ColumnWidth { get; set; }
        public int? eGroup { get; set; }
        public int? GroupSrNo { get; set; }
        /// <summary>
        /// An integer eYesNo code despite its name; null counts as yes.
        /// </summary>
        public int? IsPrintOnEachGroup { get; set; }
        public int? HeaderRow { get; set; }
        public decimal? TitleWidth { get; set; }
        public int? eNewPageAfter { get; set; }
        /// <summary>
        /// Cast to eSummaryOperation, with null becoming 0.
        /// </summary>
        public int? eSummary { get; set; }
        public int? eGroupSummary { get; set; }
        public int? eSummaryTitle { get; set; }
        public int? eFieldType { get; set; }
        public string? DataFormat { get; set; }
    }
}
