/*
 * Pins down the plain helpers through their observable results. These cover how ReportHelper turns
 * a stored report row into a ReportSetting, how the TypeConvertHelper readers treat good and bad
 * text, what ValidationHelper accepts, the stream and enum-description helpers in CU, and how
 * SolvemexException builds its message, error list and status.
 */
using System.Net;
using Solvemex.MS.Common.Enums;
using Solvemex.MS.Common.Helpers;
using Solvemex.MS.Common.Models.Exceptions;
using Solvemex.MS.Common.Models.Report;

namespace Solvemex.MS.Common.Tests;

public class HelperTests
{
    [Fact]
    public void ConvertObjectFillsDefaultsForAnEmptyRow()
    {
        // Given an empty row and index 3, the title falls back to the column name, Index takes the
        // passed 3, and every other field gets a fixed default.
        var setting = ReportHelper.ConvertObject(new ReportCustomize { ColumnName = "Amount" }, 3);

        // Assert.Equivalent compares only the members named in the anonymous object, so the actual
        // setting may have more.
        Assert.Equivalent(new
        {
            ColumnName = "Amount", ColumnShowTitle = "Amount", FontColor = "rgb(0, 0, 0)", BackColor = "rgb(255,255,255)",
            IsView = true, Index = 3, IsBold = false, SortType = eSortDirection.Asc, Align = eHorizontalAlign.Left,
            HeaderAlign = eHorizontalAlign.Center, IsGroup = false, IsViewEachGroup = true, IsNewPage = false,
            SummaryType = eSummaryOperation.None, FieldType = eReportFieldType.RegularField,
        }, setting);
    }

    [Fact]
    public void ConvertObjectMapsAStoredRow()
    {
        // Each stored code maps to a flag or enum value. For example, eShowColumn 0 gives IsView
        // false, eFontStyle 2 gives bold, eSortDirection 2 gives Desc, eAlignment 3 gives Right,
        // eSummary 1 gives Sum, and eFieldType 2 gives TemporaryField. ColumnSrNo 7 replaces the
        // passed index 3.
        var setting = ReportHelper.ConvertObject(new ReportCustomize
        {
            ColumnName = "Amount", ColumnTitle = "Total", eShowColumn = 0, ColumnSrNo = 7, eFontStyle = 2,
            eSortDirection = 2, eAlignment = 3, eGroup = 1, GroupSrNo = 2, eNewPageAfter = 1, eSummary = 1,
            eFieldType = 2, FontColor = "red",
        }, 3);

        // HeaderAlign, IsViewEachGroup and ColumnName are left out here, so this test says nothing
        // of them for a stored row.
        Assert.Equivalent(new
        {
            ColumnShowTitle = "Total", FontColor = "red", IsView = false, Index = 7, IsBold = true,
            SortType = eSortDirection.Desc, Align = eHorizontalAlign.Right, IsGroup = true, GroupOrder = 2,
            IsNewPage = true, SummaryType = eSummaryOperation.Sum, FieldType = eReportFieldType.TemporaryField,
        }, setting);
    }

    [Fact]
    public void TypeConvertHelperGivesTheValueOrNullOnBadText()
    {
        // Bad text gives null rather than an exception. "1" is not read as a boolean, and one bad
        // item, such as the x in "1,x,3", empties the whole list.
        Assert.Equal(12, TypeConvertHelper.GetInteger("12"));
        Assert.Null(TypeConvertHelper.GetInteger("12a"));
        Assert.True(TypeConvertHelper.GetBoolean("TRUE"));
        Assert.Null(TypeConvertHelper.GetBoolean("1"));
        var guid = Guid.NewGuid();
        Assert.Equal(guid, TypeConvertHelper.GetGuid(guid.ToString()));
        Assert.Null(TypeConvertHelper.GetGuid("not-a-guid"));
        Assert.Equal([1, 2, 3], TypeConvertHelper.GetListOfInt("1,2,3"));
        Assert.Empty(TypeConvertHelper.GetListOfInt("1,x,3"));
    }

    [Fact]
    public void TypeConvertHelperReadsDatesBothWays()
    {
        // GetString's output must parse back to the same second. Day-first text is also accepted,
        // so 25-12-2024 is read as 25 December, not rejected as month 25.
        var moment = new DateTime(2024, 3, 9, 7, 5, 3);
        Assert.Equal(moment, TypeConvertHelper.GetDateTime(TypeConvertHelper.GetString(moment)));
        Assert.Equal(new DateTime(2024, 12, 25), TypeConvertHelper.GetDateTime("25-12-2024"));
        Assert.Null(TypeConvertHelper.GetDateTime("no date"));
    }

    [Fact]
    public void ValidationHelperTellsGoodFromBadValues()
    {
        // The accepted and refused mobile numbers differ only in their leading digit, 9 against 1.
        // For phones, six digits pass and five fail. An empty string is neither a number nor an
        // e-mail.
        Assert.True(ValidationHelper.IsMobile("9876543210"));
        Assert.False(ValidationHelper.IsMobile("1876543210"));
        Assert.True(ValidationHelper.IsPhone("123456"));
        Assert.False(ValidationHelper.IsPhone("12345"));
        Assert.True(ValidationHelper.IsNumber("0123"));
        Assert.False(ValidationHelper.IsNumber("12a"));
        Assert.False(ValidationHelper.IsNumber(""));
        Assert.True(ValidationHelper.IsEmail("first.last@example.com"));
        // An address whose domain has no dot-separated ending is refused.
        Assert.False(ValidationHelper.IsEmail("first.last@example"));
        Assert.False(ValidationHelper.IsEmail(""));
    }

    [Fact]
    public void CUReadsStreamsAndEnumDescriptions()
    {
        // The round trip keeps the accented letters, so GetStream and GetString must use the same
        // encoding. An enum member with no description gives null, not its name.
        Assert.Equal("héllo wörld", CU.GetString(CU.GetStream("héllo wörld")));
        Assert.Equal("Display Site", eProductType.DisplaySite.GetEnumDescription());
        Assert.Null(eGender.Male.GetEnumDescription());
    }

    [Fact]
    public void SolvemexExceptionJoinsErrorsAndDefaultsTo400()
    {
        // A list of errors is joined with comma and space into Message and kept as the same list
        // instance. The status is 400 unless one is passed.
        List<string> errors = ["Name is required", "Mobile is invalid"];
        var joined = new SolvemexException(errors);
        var single = new SolvemexException("Not found", HttpStatusCode.NotFound);

        Assert.Equal("Name is required, Mobile is invalid", joined.Message);
        Assert.Same(errors, joined.Errors);
        Assert.Equal(HttpStatusCode.BadRequest, joined.statusCode);
        Assert.Equal(["Not found"], single.Errors);
        Assert.Equal(HttpStatusCode.NotFound, single.statusCode);
    }
}
