/*
 * Maps a stored report column customisation, whose options are nullable integers, onto a typed
 * ReportSetting, filling defaults where fields are missing. Integer codes are compared with or
 * cast to the enums from the Enums namespace.
 */
using Solvemex.MS.Common.Enums;
using Solvemex.MS.Common.Models.Report;

namespace Solvemex.MS.Common.Helpers
{
    public class ReportHelper
    {
        /// <summary>
        /// Null fields get defaults: black text on white, visible, ascending sort, left cells,
        /// centred header, regular field type.
        /// </summary>
        public static ReportSetting ConvertObject(ReportCustomize objCustomize, int Index)
        {
            var objSetting = new ReportSetting { ColumnName = objCustomize.ColumnName };
            objSetting.FontColor = string.IsNullOrEmpty(objCustomize.FontColor) ? "rgb(0, 0, 0)" : objCustomize.FontColor;
            objSetting.BackColor = string.IsNullOrEmpty(objCustomize.BackColor) ? "rgb(255,255,255)" : objCustomize.BackColor;
            // An empty title, not only a null one, falls back to the column name: ColumnTitle ""
            // with ColumnName "Amount" shows "Amount".
            objSetting.ColumnShowTitle = string.IsNullOrEmpty(objCustomize.ColumnTitle) ? objCustomize.ColumnName : objCustomize.ColumnTitle;
            // Only null or Yes shows the column; No or any other value hides it.
            objSetting.IsView = objCustomize.eShowColumn == null || objCustomize.eShowColumn == (int)eYesNo.Yes;
            // The stored serial number wins; the caller's Index is used only when ColumnSrNo is
            // null, so a stored 0 is kept.
            objSetting.Index = objCustomize.ColumnSrNo ?? Index;
            objSetting.FontSize = objCustomize.FontSize;
            // Only the bold style sets bold.
            objSetting.IsBold = objCustomize.eFontStyle == (int)eFontStyle.Bold;
            // Missing numeric options become 0 here and below, so a stored 0 and an unset value
            // look the same to consumers.
            objSetting.SortOrder = objCustomize.SortOrder ?? 0;
            // Casts are unchecked: an integer outside the enum's defined members passes through as
            // that number, not as the default.
            objSetting.SortType = (objCustomize.eSortDirection != null ? (eSortDirection)objCustomize.eSortDirection : eSortDirection.Asc);
            objSetting.Align = (objCustomize.eAlignment != null ? (eHorizontalAlign)objCustomize.eAlignment : eHorizontalAlign.Left);
            objSetting.HeaderAlign = (objCustomize.eHeaderAlignment != null ? (eHorizontalAlign)objCustomize.eHeaderAlignment : eHorizontalAlign.Center);
            objSetting.Width = objCustomize.ColumnWidth ?? 0;
            // Grouping, new page, footer display and footer title turn on only for Yes, unlike
            // IsView and IsViewEachGroup, which are on when null.
            objSetting.IsGroup = objCustomize.eGroup == (int)eYesNo.Yes;
            objSetting.GroupOrder = objCustomize.GroupSrNo ?? 0;
            // Only null or Yes repeats the value on each group.
            objSetting.IsViewEachGroup = objCustomize.IsPrintOnEachGroup == null || objCustomize.IsPrintOnEachGroup == (int)eYesNo.Yes;
            objSetting.GroupHeaderRowNumber = objCustomize.HeaderRow ?? 0;
            objSetting.GroupTitleWidth = objCustomize.TitleWidth ?? 0;
            objSetting.IsNewPage = objCustomize.eNewPageAfter == (int)eYesNo.Yes;
            // A null summary code becomes enum value 0.
            objSetting.SummaryType = (eSummaryOperation)(objCustomize.eSummary ?? 0);
            objSetting.IsShowInFooter = objCustomize.eGroupSummary == (int)eYesNo.Yes;
            objSetting.IsShowFooterTitle = objCustomize.eSummaryTitle == (int)eYesNo.Yes;
            objSetting.FieldType = (objCustomize.eFieldType != null ? (eReportFieldType)objCustomize.eFieldType : eReportFieldType.RegularField);
            // FontSize and DataFormat are copied unchanged, nulls included.
            objSetting.DataFormat = objCustomize.DataFormat;
            return objSetting;
        }
    }
}
