using System.Data;
using System.Linq;
using Torvoza.Common;
using Torvoza.Core;
using Torvoza.ReportOld.Agent;
using Torvoza.ReportOld.Agent.RegentReportService;
using Xunit;

public class ReportTests
{
    public ReportTests()
    {
        // xUnit builds a new instance for each test, so every test starts with this address set.
        GlobalObject.ServiceUrl = "http://127.0.0.1:8090/";
    }

    static DataSet Condition(string field, string value)
    {
        DataSet ds = new DataSet();
        // Builds one table named Condition with a single string column and one row holding the
        // value.
        ds.Tables.Add("Condition").Columns.Add(field);
        ds.Tables[0].Rows.Add(value);
        return ds;
    }

    static string[] Column(DataTable t, string name)
    {
        // Casts each cell to string, so a null or non-string cell in the column throws.
        return t.Rows.Cast<DataRow>().Select(r => (string)r[name]).ToArray();
    }

    [Fact]
    public void Connecting()
    {
        string url = Service.GetReportService().Url;
        Assert.Equal("http://127.0.0.1:8090/RegentReport.asmx", url);
        // An empty serverUrl makes GetServerUrl return the URL unchanged.
        Assert.Equal(url, CommonService.GetServerUrl(url, ""));
    }

    [Fact]
    public void IsHasRight()
    {
        Assert.True(Report.IsHasRight("u1", "sales", RightType.Print));
        Assert.False(Report.IsHasRight("u1", "sales", RightType.Export));
    }

    [Fact]
    public void IsExistsTableColumn()
    {
        Assert.True(Report.IsExistsTableColumn("sales", "amount"));
        Assert.False(Report.IsExistsTableColumn("sales", "price"));
    }

    [Fact]
    public void GetSavedOutItem()
    {
        Assert.Equal(new[] { "drug", "amount" }, Column(Report.GetSavedOutItem("u1", "sales"), "item"));
    }

    [Fact]
    public void GetRptData()
    {
        DataSet ds = Report.GetRptData("sales", Condition("factory", "F1"), "u1");
        Assert.Equal(new[] { "布洛芬", "头孢", "维C" }, Column(ds.Tables["ReportData"], "drug"));
        // The result carries a ReportPageTable row that names a server-side page table, which is
        // then queried for page 1 with two records per page.
        string pageTableName = (string)ds.Tables["ReportPageTable"].Rows[0]["PageTableName"];
        Assert.Null(Report.GetPageDataTable(pageTableName, 1, 2));

        // The F2 condition is expected to narrow the rows to a single drug.
        ds = Report.GetRptData("sales", Condition("factory", "F2"), "u1");
        Assert.Equal(new[] { "布洛芬" }, Column(ds.Tables["ReportData"], "drug"));
    }

    [Fact]
    public void RptZYZDLSFX()
    {
        Assert.Equal(new[] { "F1", "F2" }, Column(Report.RptZYZDLSFX(Condition("drug", "布洛芬"), "u1"), "factory"));
    }

    [Fact]
    public void GetOrderMode()
    {
        Assert.Equal(new[] { "Sum", "Avg" }, Column(Report.GetOrderMode(), "mode"));
    }

    [Fact]
    public void GetOptions()
    {
        Assert.Equal("销售分析", Report.GetOptions("Title"));
        // An unknown option name is expected to come back as an empty string, not null.
        Assert.Equal("", Report.GetOptions("Missing"));
    }

    [Fact]
    public void GetRptDetailData()
    {
        Assert.Equal(new[] { "60" }, Column(Report.GetRptDetailData("sales", new object[] { "factory", "F1", "drug", "头孢" }), "amount"));
    }
}
