/*
 * Reads the product name, version and company from the running assembly's metadata.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace SpiritLevel
{
    public static class ProductUtility
    {
        public static string GetProductName()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            // The as cast gives null when the attribute is absent, so the assembly must declare
            // it; the company lookup below works the same way.
            AssemblyProductAttribute productAttribute = Attribute.GetCustomAttribute(asm, typeof(AssemblyProductAttribute)) as AssemblyProductAttribute;
            return productAttribute.Product;
        }

        public static string GetProductVersion()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            Match match = Regex.Match(asm.FullName, @"\d+\.\d+\.\d+\.\d+");
            return match.Value;
        }

        public static string GetCompanyName()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            AssemblyCompanyAttribute companyAttribute = Attribute.GetCustomAttribute(asm, typeof(AssemblyCompanyAttribute)) as AssemblyCompanyAttribute;
            return companyAttribute.Company;
        }
    }
}
