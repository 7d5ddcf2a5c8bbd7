public partial class News_SelectDepartment
{
    protected global::System.Web.UI.WebControls.ListBox listAccount;
}
