/*
 * Normalises parsed log lines to an eight-field layout and keeps per-key running totals.
 * convertLineArrays picks a converter by field count and drops lines of other lengths. The summing
 * collections add each amount onto a key's stored value and round only when a sum is read.
 */
using System;
using System.Collections.Generic;

namespace LogIt {
    class LogitUtil {
        /// <summary>
        /// Eight-element lines are added as the same array instance, not a copy, so changing the
        /// result changes the input.
        /// </summary>
        public static List<string[]> convertLineArrays(List<string[]> lineArrays) {
            List<string[]> rtnval = new List<string[]>();
            string[] toBeAdded;
            foreach (string[] line in lineArrays) {

                toBeAdded = null;
                if (line.Length == 5) {
                    toBeAdded = convert5ElementLineArray(line);
                }
                else if (line.Length == 6) {
                    toBeAdded = convert6ElementLineArray(line);
                }
                else if (line.Length == 8) {
                    toBeAdded = line;
                }
                if (toBeAdded != null) rtnval.Add(toBeAdded);
            }
            return rtnval;
        }

        /// <summary>
        /// Index 4 gets "_Default" and the fifth field moves to index 5, e.g. {a,b,c,d,e} becomes
        /// {a,b,c,d,"_Default",e,"0",""}.
        /// </summary>
        public static string[] convert5ElementLineArray(string[] linearray) {
            string[] rtnval = new string[8];
            rtnval[0] = linearray[0];
            rtnval[1] = linearray[1];
            rtnval[2] = linearray[2];
            rtnval[3] = linearray[3];
            rtnval[4] = "_Default";
            rtnval[5] = linearray[4];
            rtnval[6] = "0";
            rtnval[7] = "";
            return rtnval;
        }

        /// <summary>
        /// Copies all six fields; only indexes 6 and 7 are filled with "0" and "".
        /// </summary>
        public static string[] convert6ElementLineArray(string[] linearray) {
            string[] rtnval = new string[8];
            rtnval[0] = linearray[0];
            rtnval[1] = linearray[1];
            rtnval[2] = linearray[2];
            rtnval[3] = linearray[3];
            rtnval[4] = linearray[4];
            rtnval[5] = linearray[5];
            rtnval[6] = "0";
            rtnval[7] = "";
            return rtnval;
        }
    }

    /*
         * This collection consolidates hours when the collection is being built.
         */
    public class SummedKeyCollection : System.Collections.Specialized.NameObjectCollectionBase {
        public SummedKeyCollection() {
        }

        public void add( string key, float hours) {

            // BaseGet gives null for an unseen key, so the first amount starts the total; adding
            // 1.25 then 2.5 stores 3.75.
            if (this.BaseGet(key) != null) {
                this.BaseSet(key, (float) this.BaseGet(key) + hours);
            } else {
                this.BaseSet(key, hours);
            }
        }

        public float getSum(string key) {
            // An absent key gives null, which Convert.ToDecimal turns into 0.
            return (float) Math.Round( Convert.ToDecimal(this.BaseGet(key)),2);
        }
    }

    /*
         * The decimal twin of SummedKeyCollection, for costs.
         */
    public class SummedKeyCostCollection : System.Collections.Specialized.NameObjectCollectionBase {
        public SummedKeyCostCollection() {
        }

        public void add( string key, decimal cost) {

            if (this.BaseGet(key) != null) {
                this.BaseSet(key, (decimal) this.BaseGet(key) + cost);
            } else {
                this.BaseSet(key, cost);
            }
        }

        public decimal getSum(string key) {
            // Math.Round on decimal rounds halves to even, so a stored 2.345 reads back as 2.34.
            return Math.Round( Convert.ToDecimal(this.BaseGet(key)),2);
        }
    }
}
