/*
 * Tests every product's JWT helper from one table that maps each product name to its issuing call,
 * its reading call and the payload values expected back. Tokens from each product are read by all
 * readers, so that only the issuing product's reader accepts them. Other tests cover refresh
 * tokens, reject expired, wrongly signed and foreign-issuer tokens, and show how IsAuthorized
 * treats required claim codes, including payloads without a claims list.
 */
using Solvemex.MS.Common.Authorize;
using Solvemex.MS.Common.Authorize.ActiveReport;
using Solvemex.MS.Common.Authorize.Biometric;
using Solvemex.MS.Common.Authorize.Display;
using Solvemex.MS.Common.Authorize.Drive;
using Solvemex.MS.Common.Authorize.Notifier;
using Solvemex.MS.Common.Authorize.Project;
using Solvemex.MS.Common.Authorize.TaskProject;
using Solvemex.MS.Common.Authorize.Ticket;
using Solvemex.MS.Common.Authorize.UserAccount;

namespace Solvemex.MS.Common.Tests;

public class ProductTokenTests
{
    // The same values as the AccessToken section of this project's appsettings.json.
    internal const string Key = "tests-secret-key-of-at-least-32-characters";
    /// <summary>
    /// The issuer is also part of every expected payload, so readers must echo the iss claim.
    /// </summary>
    internal const string Issuer = "solvemex-tests";
    internal const string Audience = "solvemex-services";
    /// <summary>
    /// This is a property, not a field, so each token gets an expiry five minutes after its own
    /// issue time rather than after class load.
    /// </summary>
    private static DateTime Expiry => DateTime.UtcNow.AddMinutes(5);
    /// <summary>
    /// Claims 5 and 6 go into every token that takes claims. The IsAuthorized cases below are
    /// worked out against this pair.
    /// </summary>
    private static readonly List<int> Claims = [5, 6];

    // Each product: the token its helper issues, its reader, and the values the payload must give back.
    internal static readonly Dictionary<string, (Func<string> Issue, Func<string, object?> Read, object Expected)> Products = new()
    {
        ["UserAccount"] = (
            () => UserAccountJwtHelper.GenerateAccessToken(1, Expiry, 2, 3, 7, 8, 9,
                [new UserProductDto { eProductType = 1, ProductId = 10, ProductName = "Task" }], [11], [12], Claims, Key, Issuer, Audience),
            t => UserAccountJwtHelper.GetAccessPayload(t, Key, Issuer, Audience),
            new { UserId = 1, OrganizationId = 2, CompanyId = 3, YearId = 7, eBusinessType = 8, eUserDesignation = 9,
                lstUserProduct = new[] { new { eProductType = 1, ProductId = 10, ProductName = "Task" } },
                lstAllowDesignation = new[] { 11 }, lstAllowDepartment = new[] { 12 }, Claims, Issuer }),
        ["Task"] = (
            () => TaskJwtHelper.GenerateAccessToken(1, Expiry, 2, 3, [13], 4, Claims, Key, Issuer, Audience),
            t => TaskJwtHelper.GetAccessPayload(t, Key, Issuer, Audience),
            new { UserId = 1, OrganizationId = 2, CompanyId = 3, AllowedCompany = new[] { 13 }, UserRole = 4, Claims, Issuer }),
        ["Ticket"] = (
            () => TicketJwtHelper.GenerateAccessToken(1, Expiry, 2, 3, 10, 4, Claims, Key, Issuer, Audience),
            t => TicketJwtHelper.GetAccessPayload(t, Key, Issuer, Audience),
            new { UserId = 1, OrganizationId = 2, CompanyId = 3, ProductId = 10, UserRole = 4, Claims, Issuer }),
        ["Display"] = (
            () => DisplayJwtHelper.GenerateAccessToken(1, Expiry, 2, 3, 7, 8, 9, 10, Claims, Key, Issuer, Audience),
            t => DisplayJwtHelper.GetAccessPayload(t, Key, Issuer, Audience),
            new { UserId = 1, OrganizationId = 2, CompanyId = 3, YearId = 7, eBusinessType = 8, eUserDesignation = 9, ProductId = 10, Claims, Issuer }),
        ["Biometric"] = (
            () => BiometricJwtHelper.GenerateAccessToken(1, Expiry, 2, 3, 4, Claims, Key, Issuer, Audience),
            t => BiometricJwtHelper.GetAccessPayload(t, Key, Issuer, Audience),
            new { UserId = 1, OrganizationId = 2, CompanyId = 3, UserRole = 4, Claims, Issuer }),
        ["Drive"] = (
            () => DriveJwtHelper.GenerateAccessToken(1, Expiry, 2, 3, 7, 8, 9, 10, Key, Issuer, Audience),
            t => DriveJwtHelper.GetAccessPayload(t, Key, Issuer, Audience),
            new { UserId = 1, OrganizationId = 2, CompanyId = 3, YearId = 7, eBusinessType = 8, eUserDesignation = 9, ProductId = 10, Issuer }),
        ["Project"] = (
            () => ProjectJwtHelper.GenerateAccessToken(1, Expiry, 2, 3, 7, 8, 9, 10, [11], [12], Claims, Key, Issuer, Audience),
            t => ProjectJwtHelper.GetAccessPayload(t, Key, Issuer, Audience),
            new { UserId = 1, OrganizationId = 2, CompanyId = 3, YearId = 7, eBusinessType = 8, eUserDesignation = 9, ProductId = 10,
                lstAllowDesignation = new[] { 11 }, lstAllowDepartment = new[] { 12 }, Claims, Issuer }),
        ["Notifier"] = (
            () => NotifierJwtHelper.GenerateAccessToken(1, Expiry, 2, 3, 7, 8, 9, 10, [11], [12], Claims, Key, Issuer, Audience),
            t => NotifierJwtHelper.GetAccessPayload(t, Key, Issuer, Audience),
            new { UserId = 1, OrganizationId = 2, CompanyId = 3, YearId = 7, eBusinessType = 8, eUserDesignation = 9, ProductId = 10,
                lstAllowDesignation = new[] { 11 }, lstAllowDepartment = new[] { 12 }, Claims, Issuer }),
        ["ActiveReport"] = (
            () => ActiveReportJwtHelper.GenerateAccessToken(1, 2, 3, 4, Expiry, Key, Issuer, Audience),
            t => ActiveReportJwtHelper.GetAccessPayload(t, Key, Issuer, Audience),
            new { UserId = 1, OrganizationId = 2, CompanyId = 3, UserRole = 4, Issuer }),
    };

    /// <summary>
    /// Gives the theory one case per table key, so adding a product to the table adds a case
    /// without other changes.
    /// </summary>
    public static TheoryData<string> ProductNames => new(Products.Keys);

    [Theory]
    [MemberData(nameof(ProductNames))]
    public void TokenReadsBackThroughItsOwnProductOnly(string product)
    {
        // The Bearer prefix is added here, so every reader is expected to accept the header form
        // as well as the bare token.
        var token = "Bearer " + Products[product].Issue();

        foreach (var (reader, (_, read, expected)) in Products)
        {
            // With nine products, each case makes nine reads. Only the issuing product's reader
            // returns the expected values; the other eight must give null, not a half-filled
            // payload.
            var payload = read(token);
            if (reader == product)
                Assert.Equivalent(expected, payload);
            else
                Assert.Null(payload);
        }
    }

    [Fact]
    public void RefreshTokenReadsBack()
    {
        // A refresh token takes only the user ID, 42, with the expiry, key, issuer and audience.
        var token = UserAccountJwtHelper.GenerateRefreshToken(42, Expiry, Key, Issuer, Audience);

        var payload = UserAccountJwtHelper.GetRefreshPayload("Bearer " + token, Key, Issuer, Audience);

        Assert.Equal(42, payload?.UserId);
        // The helper generates the token ID itself, so the test only checks that one is present.
        Assert.NotNull(payload?.Jti);
    }

    [Fact]
    public void ExpiredWronglySignedAndWrongIssuerTokensGiveNull()
    {
        // exp is in whole seconds, one second from now. After the 1.1 s sleep it has passed, so
        // the reader is expected to allow no usual clock-skew margin.
        var expiring = TaskJwtHelper.GenerateAccessToken(1, DateTime.UtcNow.AddSeconds(1), 2, 3, [], 4, Claims, Key, Issuer, Audience);
        // Appending to the key changes the signature, so validating with the original key must
        // fail.
        var otherKey = TaskJwtHelper.GenerateAccessToken(1, Expiry, 2, 3, [], 4, Claims, Key + "-other", Issuer, Audience);
        var otherIssuer = TaskJwtHelper.GenerateAccessToken(1, Expiry, 2, 3, [], 4, Claims, Key, "another-issuer", Audience);
        Thread.Sleep(1100);

        Assert.Null(TaskJwtHelper.GetAccessPayload(expiring, Key, Issuer, Audience));
        Assert.Null(TaskJwtHelper.GetAccessPayload(otherKey, Key, Issuer, Audience));
        Assert.Null(TaskJwtHelper.GetAccessPayload(otherIssuer, Key, Issuer, Audience));
    }

    [Fact]
    public void IsAuthorizedPassesAnEmptyRequirementOrOneMatchingCode()
    {
        // Issues a product's token and reads it straight back, so each check runs on a real
        // payload carrying claims 5 and 6.
        object Read(string product) => Products[product].Read(Products[product].Issue())!;
        // The same check is also run on a ClaimsPrincipal built from a Task token, whose claims
        // are likewise 5 and 6.
        var principal = JwtHelper.ClaimsPrincipal(Products["Task"].Issue(), Key, Issuer, Audience).claimsPrincipal!;
        var checks = new List<Func<int[], bool>>
        {
            codes => UserAccountJwtHelper.IsAuthorized((UserAccountJwtPayload)Read("UserAccount"), codes),
            codes => TicketJwtHelper.IsAuthorized((TicketJwtPayload)Read("Ticket"), codes),
            codes => DisplayJwtHelper.IsAuthorized((DisplayJwtPayload)Read("Display"), codes),
            codes => NotifierJwtHelper.IsAuthorized((NotifierJwtPayload)Read("Notifier"), codes),
            codes => JwtHelper.IsAuthorized(principal, codes),
        };

        foreach (var isAuthorized in checks)
        {
            // An empty requirement always passes. [4, 6] passes because 6 is among the claims 5
            // and 6, so one matching code is enough. [4, 7] fails because neither code is present.
            Assert.True(isAuthorized([]));
            Assert.True(isAuthorized([4, 6]));
            Assert.False(isAuthorized([4, 7]));
        }
        // A payload without a claims list fails a requirement where the helper guards against null.
        Assert.False(DisplayJwtHelper.IsAuthorized(new DisplayJwtPayload(), [5]));
        // A new UserAccountJwtPayload is likewise expected to fail a [5] requirement.
        Assert.False(UserAccountJwtHelper.IsAuthorized(new UserAccountJwtPayload(), [5]));
    }
}
