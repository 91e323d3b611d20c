<%@ WebService Language="C#" Class="WJLoadDirectory" %>
// Stand-in for the site directory web service the editor's WJLoadDirectory client calls (the real
// service can't be had). It answers every operation over one XML data file, App_Data/directory.xml
// (a small seed), which the write operations extend.
using System;
using System.Data;
using System.Web.Services;

[WebService(Namespace = "http://directory.example//TeldevoDirectory/")]
public class WJLoadDirectory : WebService
{
    private static readonly object file = new object();

    [WebMethod]
    public DataSet ListCountries() { return Rows("Countries", r => true, -1); }

    [WebMethod]
    public DataSet ListCities(string country) { return Rows("Cities", r => Is(r, "Country", country), -1); }

    [WebMethod]
    public DataSet ListLanguages() { return Rows("Languages", r => true, -1); }

    [WebMethod]
    public DataSet ListCategories() { return Rows("Categories", r => true, -1); }

    [WebMethod]
    public DataSet ListSubCategories(string cat) { return Rows("SubCategories", r => Is(r, "CategoryID", cat), -1); }

    [WebMethod]
    public DataSet LoadDirectory(int maxCount, int categoryID, string language)
    {
        return Rows("Sites", r => Is(r, "CategoryID", categoryID.ToString()) && Is(r, "Language", language), maxCount);
    }

    [WebMethod]
    public DataSet LoadDirectoryNew(int maxCount, string categoryID) { return Rows("Sites", r => Is(r, "CategoryID", categoryID), maxCount); }

    [WebMethod]
    public DataSet LoadDirectories(int maxCount, string language) { return Rows("Sites", r => Is(r, "Language", language), maxCount); }

    [WebMethod]
    public DataSet LoadDirectoryURL(int categoryID, string type)
    {
        return Rows("Sites", r => Is(r, "CategoryID", categoryID.ToString()) && Is(r, "Markup", type), -1);
    }

    [WebMethod]
    public DataSet LoadDirectoryURLNew(string categoryID) { return Rows("Sites", r => Is(r, "CategoryID", categoryID), -1); }

    [WebMethod]
    public DataSet SearchKey(string key) { return Rows("Sites", r => Has(r, key), -1); }

    /// <summary>countryORcity 0 matches location against the site's country, else its city.</summary>
    [WebMethod]
    public DataSet SearchByLocation(string key, int countryORcity, string location)
    {
        return Rows("Sites", r => Has(r, key) && Is(r, countryORcity == 0 ? "Country" : "City", location), -1);
    }

    [WebMethod]
    public string SubmitSite(string Title, string url, string description, string tags, string email, string markup, string teldevoId, string acode, string mobile)
    {
        return Add("Sites", "SiteID", "Title", Title, "URL", url, "Description", description, "Tags", tags, "Email", email,
            "Markup", markup, "TeldevoID", teldevoId, "AreaCode", acode, "Mobile", mobile);
    }

    [WebMethod]
    public string AddTag(string desc) { return Add("Tags", "TagID", "Tag", desc); }

    [WebMethod]
    public string EnterMetaTags(string TeldevoId, string TabId, string Title, string Description, string Keywords)
    {
        return Add("MetaTags", "MetaTagID", "TeldevoID", TeldevoId, "TabID", TabId, "Title", Title, "Description", Description, "Keywords", Keywords);
    }

    [WebMethod]
    public string GetTeldevoID(string strEmail, string strTeldevoID, string strPass, string strAcode, string strMobile)
    {
        return Add("Users", "UserNo", "TeldevoID", strTeldevoID, "Password", strPass, "Email", strEmail, "AreaCode", strAcode, "Mobile", strMobile);
    }

    [WebMethod]
    public string CheckIDExist(string Userid, string pswd)
    {
        return Rows("Users", r => Is(r, "TeldevoID", Userid) && (string)r["Password"] == pswd, -1).Tables[0].Rows.Count > 0 ? "true" : "false";
    }

    private static bool Is(DataRow row, string column, string value)
    {
        return string.Equals(row[column] as string, value, StringComparison.OrdinalIgnoreCase);
    }

    private static bool Has(DataRow row, string key)
    {
        foreach (string column in new[] { "Title", "Description", "Tags" })
            if ((row[column] as string ?? "").IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0)
                return true;
        return false;
    }

    /// <summary>The rows of the table that keep selects, maxCount at most (all when negative).</summary>
    private DataSet Rows(string table, Func<DataRow, bool> keep, int maxCount)
    {
        DataTable all = Load().Tables[table];
        DataTable result = all.Clone();
        foreach (DataRow row in all.Rows)
            if (keep(row) && (maxCount < 0 || result.Rows.Count < maxCount))
                result.ImportRow(row);
        DataSet answer = new DataSet("Directory");
        answer.Tables.Add(result);
        return answer;
    }

    /// <summary>Adds a row of column, value pairs with the next id, and returns that id.</summary>
    private string Add(string table, string idColumn, params string[] values)
    {
        lock (file)
        {
            DataSet data = Load();
            DataTable rows = data.Tables[table];
            int id = 0;
            foreach (DataRow row in rows.Rows)
                id = Math.Max(id, int.Parse((string)row[idColumn]));
            DataRow added = rows.NewRow();
            added[idColumn] = (id + 1).ToString();
            for (int i = 0; i < values.Length; i += 2)
                added[values[i]] = values[i + 1];
            rows.Rows.Add(added);
            data.WriteXml(Server.MapPath("~/App_Data/directory.xml"), XmlWriteMode.WriteSchema);
            return (id + 1).ToString();
        }
    }

    private DataSet Load()
    {
        lock (file)
        {
            DataSet data = new DataSet();
            data.ReadXml(Server.MapPath("~/App_Data/directory.xml"));
            return data;
        }
    }
}
