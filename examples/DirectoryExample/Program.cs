// Example: the site directory service through the editor's client, WJLoadDirectory (its URL comes
// from App.config). Lists countries and categories, registers an ID, submits a site and finds it.
using System;
using System.Data;
using MobileSiteEditor.TeldevoWebServices;

class Program
{
    static void Main()
    {
        WJLoadDirectory service = new WJLoadDirectory();
        Console.WriteLine("Service: " + service.Url);
        foreach (DataRow row in service.ListCountries().Tables[0].Rows)
            Console.WriteLine("Country: " + row["Country"]);
        foreach (DataRow row in service.ListCategories().Tables[0].Rows)
            Console.WriteLine("Category " + row["CategoryID"] + ": " + row["Category"]);

        string user = "example" + DateTime.Now.Ticks % 1000000;
        Console.WriteLine("Registered " + user + " as user " + service.GetTeldevoID(user + "@example.com", user, "secret", "02", "0400000000"));
        Console.WriteLine("Its sign-in checks: " + service.CheckIDExist(user, "secret"));
        string site = service.SubmitSite("Bakery of " + user, "http://bakery.example/", "Fresh bread daily", "bakery bread",
            user + "@example.com", "xhtml", user, "02", "0400000000");
        Console.WriteLine("Submitted site " + site);
        foreach (DataRow row in service.SearchKey(user).Tables[0].Rows)
            Console.WriteLine("Found: " + row["SiteID"] + " " + row["Title"] + " " + row["URL"]);
    }
}
