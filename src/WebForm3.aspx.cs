/*
 * Declares eleven static Hashtable fields that are visible inside the assembly and shared by every
 * request in the application domain; being static reference fields, they stay null until assigned.
 */
using System.Collections;

internal class FieldCodeCache {
    internal static Hashtable LookupTableOne;
    internal static Hashtable LookupTableTwo;
    internal static Hashtable LookupTableThree;
    internal static Hashtable LookupTableFour;
    internal static Hashtable LookupTableFive;
    internal static Hashtable LookupTableSix;
    internal static Hashtable LookupTableSeven;
    internal static Hashtable LookupTableEight;
    internal static Hashtable LookupTableNine;
    internal static Hashtable LookupTableTen;
    internal static Hashtable LookupTableEleven;
}
