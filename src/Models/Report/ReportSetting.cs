/*
 * Resolved display settings for one report column, serialised to JSON under camelCase names fixed
 * by attributes, so renaming a C# property keeps the JSON name. ReportHelper.ConvertObject fills
 * it from a ReportCustomize; unlike that source, most options are non-nullable, so defaults are
 * already applied.
 */
using System.Text.Json.Serialization;
using Solvemex.MS.Common.Enums;

namespace Solvemex.MS.Common.Models.Report
{
    public class ReportSetting
    {
        [JsonPropertyName("columnName")]
        public string? ColumnName { get; set; }

        [JsonPropertyName("fontColor")]
        public string? FontColor { get; set; }

        [JsonPropertyName("backColor")]
        public string? BackColor { get; set; }

        [JsonPropertyName("columnShowTitle")]
        public string? ColumnShowTitle { get; set; }

        [JsonPropertyName("isView")]
        public bool IsView { get; set; }

        /// <summary>
        /// Taken from ColumnSrNo, or from the index passed to ConvertObject when that is null.
        /// </summary>
        [JsonPropertyName("index")]
        public int Index { get; set; }

        [JsonPropertyName("fontSize")]
        public decimal? FontSize { get; set; }

        [JsonPropertyName("isBold")]
        public bool IsBold { get; set; }

        /// <summary>
        /// 0 when no sort order was stored.
        /// </summary>
        [JsonPropertyName("sortOrder")]
        public int SortOrder { get; set; }

        /// <summary>
        /// Without a string enum converter in the serializer options, enums are written as numbers.
        /// </summary>
        [JsonPropertyName("sortType")]
        public eSortDirection SortType { get; set; }

        [JsonPropertyName("align")]
        public eHorizontalAlign Align { get; set; }

        [JsonPropertyName("headerAlign")]
        public eHorizontalAlign HeaderAlign { get; set; }

        [JsonPropertyName("width")]
        public int Width { get; set; }

        [JsonPropertyName("isGroup")]
        public bool IsGroup { get; set; }

        [JsonPropertyName("groupOrder")]
        public int GroupOrder { get; set; }

        [JsonPropertyName("isViewEachGroup")]
        public bool IsViewEachGroup { get; set; }

        [JsonPropertyName("groupHeaderRowNumber")]
        public int GroupHeaderRowNumber { get; set; }

        /// <summary>
        /// Decimal, unlike the integer Width, because TitleWidth is stored as a decimal.
        /// </summary>
        [JsonPropertyName("groupTitleWidth")]
        public decimal GroupTitleWidth { get; set; }

        [JsonPropertyName("isNewPage")]
        public bool IsNewPage { get; set; }

        /// <summary>
        /// 0 when no summary code was stored.
        /// </summary>
        [JsonPropertyName("summaryType")]
        public eSummaryOperation SummaryType { get; set; }

        [JsonPropertyName("isShowInFooter")]
        public bool IsShowInFooter { get; set; }

        [JsonPropertyName("isShowFooterTitle")]
        public bool IsShowFooterTitle { get; set; }

        [JsonPropertyName("fieldType")]
        public eReportFieldType FieldType { get; set; }

        /// <summary>
        /// Copied unchanged and may be null.
        /// </summary>
        [JsonPropertyName("dataFormat")]
        public string? DataFormat { get; set; }
    }
}
