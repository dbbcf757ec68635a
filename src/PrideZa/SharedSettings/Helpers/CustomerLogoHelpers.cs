/*
 * Supplies the built-in logo as PNG bytes read from a resource embedded in this assembly. It also
 * gives a per-user path for a separate customer logo file, under local application data in a
 * folder named after the assembly's company attribute.
 */
using System;
using System.IO;
using System.Reflection;

namespace PrideZa.SharedSettings.Helpers;

public static class CustomerLogoHelpers
{
    public static byte[] GetDefaultLogo()
    {
        using var stream = Assembly.GetExecutingAssembly()
            .GetManifestResourceStream("PrideZa.SharedSettings.Pictures.IdeaLogo136.png");
        using var ms = new MemoryStream();
        stream.Seek(0, SeekOrigin.Begin);
        stream.CopyTo(ms);
        return ms.ToArray();
    }
    
    public static string GetCustomerLogoFilePath()
    {
        string? companyName = ((AssemblyCompanyAttribute)Attribute
            .GetCustomAttribute(typeof(CustomerLogoHelpers).Assembly, typeof(AssemblyCompanyAttribute)))?.Company;
        // Spaces in the company name become underscores, so "My Company" yields the folder
        // "My_Company".
        string appDataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), companyName.Replace(' ', '_'));
        
        // CreateDirectory does nothing when the folder already exists, so callers can open the
        // returned path for writing at once.
        Directory.CreateDirectory(appDataDirectory);
        return Path.Combine(appDataDirectory, "CustomerLogo.png");
    }
}
