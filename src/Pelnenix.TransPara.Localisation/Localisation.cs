/*
 * Sets the thread's UI culture and loads an embedded string table; GetString then translates keys,
 * returning the key itself when no table or entry exists.
 */
using System;
using System.Threading;
using System.Globalization;
using System.Resources;
using System.Reflection;

namespace Pelnenix.TransPara.Localisation
{
	public sealed class Localisation {
		private static ResourceManager resMgr;

		public static void UpdateLanguage(string langID, string defaultSprache)
		{
			try
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(langID);
			}

			catch
			{
				// An unknown langID makes CultureInfo throw, so defaultSprache is used; if it too
				// fails, the exception escapes.
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(defaultSprache);
			}
			try
			{
				resMgr = new ResourceManager("Pelnenix.TransPara.Localisation.Resources.ResStringsTransPara", Assembly.GetExecutingAssembly()); 
			}
			catch(MissingManifestResourceException e)
			{
				System.Console.WriteLine(e.Message);
			}
		}

		public static string GetString(string pattern)
		{
			if(resMgr == null)
			{
				return pattern; 
			}
			if(resMgr.GetString(pattern) == null)
			{
				return pattern;
			}
			return resMgr.GetString(pattern);
		}
	}
}
