/*
 * Holds pressure unit factors relative to mbar, where mbar is 1, so a value in mbar times a factor
 * gives that unit, e.g. 2 mbar is 200 Pa or 0.002 bar. UnitList hands out the one shared
 * dictionary, so a change made by any caller is seen by all. Each of the other four methods only
 * throws.
 */
using System;
using System.Collections.Generic;

namespace PCAT
{
    class MeasurementUnits
    {
        static Dictionary<string, double> Units = new Dictionary<string, double>
        {
            { "Pa", 100 },
            { "psi", 0.0145038 },
            { "bar", 0.001 },
            { "mbar", 1 }
        };



        public static Dictionary<string, double> UnitList()
        {
            return Units;
        }

        public static string UnitLabel()
        {
            throw new Exception("Deprecated call to registry");
        }

        public static string[] UnitLabelAndVal(double value, string OriginalUnit)
        {
            throw new Exception("Deprecated call to registry");
        }

        public static double UnitValToBar(double value)
        {
            throw new Exception("Deprecated call to registry");
        }
    
        public static double BarValToUnit(double value)
        {
            throw new Exception("Deprecated call to registry");
        }
    }
}
