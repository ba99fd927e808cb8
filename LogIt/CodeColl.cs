/*
 * Keeps a sorted list of unique strings. Add skips a value already present under a
 * case-insensitive comparison, so adding "abc" after "ABC" changes nothing, and it re-sorts after
 * each insertion.
 */
using System;

namespace LogIt
{
    public class CodeColl : System.Collections.ArrayList 
    {
        public CodeColl() : base() { }
      
        public void Add(string code)
        {
            bool projectIsThere = false;
            foreach (string p in this)
            {
                if (p.ToUpper().Equals(code.ToUpper()))
                {
                    projectIsThere = true;
                    break;
                }
            }
            if (!projectIsThere)
            {
                base.Add(code);
                Sort();
            }
        }
    }
}
