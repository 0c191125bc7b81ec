/*
 * Redeclares StringManager's static lookups with new methods that pass typeof(LocalizedStrings)
 * along with the numeric id and default text. As a result, lookups through this class resolve
 * against this class's own entries.
 */
using System.Resources;

using B3.CoreKit;

namespace App.Catapult
{
    internal abstract class LocalizedStrings : B3.CoreKit.StringManager
    {
        public static new string Get(int id, string s)
        {
            return B3.CoreKit.StringManager.Get(typeof(LocalizedStrings), id, s);			
        }

        public static new string Get(B3.CoreKit.StringList langs, int id, string s)
        {
            return B3.CoreKit.StringManager.Get(langs, typeof(LocalizedStrings), id, s);		
        }

        public static new string GetSL(int id, string s)
        {
		    return B3.CoreKit.StringManager.GetSL(typeof(LocalizedStrings), id, s);
        }
    }
}
