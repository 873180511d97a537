/*
 * Builds the SignalR group names used across the hubs by joining segments with colons. Most names
 * begin with "company:<companyId>:" followed by a fixed segment and sometimes a second id, so each
 * name carries both the company and the topic. Admin, product and product-price are global, the
 * company-stat group sits outside the "company:" prefix, and printer errors are keyed only by
 * printer id. Senders and listeners must build names through these same methods, because SignalR
 * matches group names exactly and a changed constant renames the group for everyone.
 */
namespace Aura.Util.Hubs;

public class HubData
{
    /// <summary>
    /// The two segments placed before and after the printer id in the printer jobs group name.
    /// </summary>
    private static (string,string) PrinterJobsGroupName = ("printer","job");
    
    /// <summary>
    /// Joining "company:&lt;id&gt;" does not cover its sub-groups such as
    /// "company:&lt;id&gt;:jobs", because group membership is matched on the whole string.
    /// </summary>
    private const string CompanyGroupName = "company";
    private const string CompanyStatGroupName = "company-stat";
    private const string AuraAdminGroupName = "admin";
    private const string BillingAccountAdminGroupName = "billing-account-admin";
    private const string PrintersGroupName = "printers";
    private const string PrinterInfoGroupName = "printer-info";
    private const string PrinterTelemetryGroupName = "printer-telemetry";
    private const string PrinterErrorGroupName = "printer-error";
    private const string UsersGroupName = "users";
    private const string JobSourcesGroupName = "job-sources";
    private const string JobsGroupName = "jobs";
    private const string GenerationProgressGroupName = "generation-progress";
    private const string LoadingGeometryGroupName = "load-parts-progress";
    private const string UploadProgressGroupName = "upload-progress";
    private const string DownloadProgressGroupName = "download-progress";
    private const string AccountAdminName = "account-admin";
    private const string AccountName = "account";
    private const string InvoiceName = "invoice";
    private const string PaymentMethodName = "payment-method";
    private const string PendingSubscriptionName = "pending-subscription";
    private const string ProductPriceName = "product-price";
    private const string ProductName = "product";
    private const string PurchasedItemName = "purchased-item";
    private const string PurchasedSubscriptionName = "purchased-subscription";
    
    /// <summary>
    /// Guids are formatted lowercase with hyphens, giving
    /// "company:6f9619ff-8b86-d011-b42d-00cf4fc964ff".
    /// </summary>
    public static string GetCompanyGroupName(Guid id) => $"{CompanyGroupName}:{id}";
    /// <summary>
    /// Gives "company-stat:&lt;id&gt;", which is a separate group from the "company:&lt;id&gt;:..."
    /// family.
    /// </summary>
    public static string GetCompanyStatGroupName(Guid id) => $"{CompanyStatGroupName}:{id}";
    public static string GetAuraAdminGroupName() => AuraAdminGroupName;
    /// <summary>
    /// Gives "company:&lt;companyId&gt;:account-admin", one group per company.
    /// </summary>
    public static string GetAccountAdminGroupName(Guid idCompany) => $"{CompanyGroupName}:{idCompany}:{AccountAdminName}";
    public static string GetAccountGroupName(Guid idCompany) => $"{CompanyGroupName}:{idCompany}:{AccountName}";
    public static string GetInvoiceGroupName(Guid idCompany) => $"{CompanyGroupName}:{idCompany}:{InvoiceName}";
    public static string GetPaymentMethodGroupName(Guid idCompany) => $"{CompanyGroupName}:{idCompany}:{PaymentMethodName}";
    public static string GetPendingSubscriptionGroupName(Guid idCompany) => $"{CompanyGroupName}:{idCompany}:{PendingSubscriptionName}";
    /// <summary>
    /// Product prices and products have a single global group, shared by all companies.
    /// </summary>
    public static string GetProductPriceGroupName() => ProductPriceName;
    public static string GetProductGroupName() => ProductName;
    public static string GetPurchasedItemGroupName(Guid idCompany) => $"{CompanyGroupName}:{idCompany}:{PurchasedItemName}";
    public static string GetPurchasedSubscriptionGroupName(Guid idCompany) => $"{CompanyGroupName}:{idCompany}:{PurchasedSubscriptionName}";
    public static string GetPrintersGroupName(Guid idCompany) => $"{CompanyGroupName}:{idCompany}:{PrintersGroupName}";
    /// <summary>
    /// Gives "company:&lt;companyId&gt;:users:&lt;userId&gt;". This string differs from the users
    /// group below, so each group needs its own join.
    /// </summary>
    public static string GetUserGroupName(Guid idCompany, Guid userId) => $"{CompanyGroupName}:{idCompany}:{UsersGroupName}:{userId}";
    public static string GetUsersGroupName(Guid idCompany) => $"{CompanyGroupName}:{idCompany}:{UsersGroupName}";
    public static string GetJobSourcesGroupName(Guid idCompany) => $"{CompanyGroupName}:{idCompany}:{JobSourcesGroupName}";
    public static string GetJobsGroupName(Guid idCompany) => $"{CompanyGroupName}:{idCompany}:{JobsGroupName}";
    /// <summary>
    /// The printer id comes after the segment:
    /// "company:&lt;companyId&gt;:printer-info:&lt;printerId&gt;", and telemetry follows the same
    /// pattern.
    /// </summary>
    public static string GetPrinterInfoGroupName(Guid idCompany, Guid idPrinter) => $"{CompanyGroupName}:{idCompany}:{PrinterInfoGroupName}:{idPrinter}";
    public static string GetPrinterTelemetryGroupName(Guid idCompany, Guid idPrinter) => $"{CompanyGroupName}:{idCompany}:{PrinterTelemetryGroupName}:{idPrinter}";
    /// <summary>
    /// Gives "printer-error:&lt;printerId&gt;", with no company in the name.
    /// </summary>
    public static string GetPrinterErrorGroupName(Guid idPrinter) => $"{PrinterErrorGroupName}:{idPrinter}";
    /// <summary>
    /// Gives "company:&lt;companyId&gt;:printer:&lt;printerId&gt;:job".
    /// </summary>
    public static string GetPrinterJobsGroupName(Guid idCompany,Guid idPrinter) =>
        $"{CompanyGroupName}:{idCompany}:{PrinterJobsGroupName.Item1}:{idPrinter}:{PrinterJobsGroupName.Item2}";
    
    /// <summary>
    /// The progress groups are per company, and nothing in the name separates individual jobs or
    /// users.
    /// </summary>
    public static string GetGenerationProgressGroupName(Guid idCompany) => $"{CompanyGroupName}:{idCompany}:{GenerationProgressGroupName}";
    public static string GetLoadGeometryProgressGroupName(Guid idCompany) => $"{CompanyGroupName}:{idCompany}:{LoadingGeometryGroupName}";
    public static string GetUploadProgressGroupName(Guid idCompany) => $"{CompanyGroupName}:{idCompany}:{UploadProgressGroupName}";
    public static string GetDownloadProgressGroupName(Guid idCompany) => $"{CompanyGroupName}:{idCompany}:{DownloadProgressGroupName}";
}
