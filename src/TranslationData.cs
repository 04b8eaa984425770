/*
 * Struct that wraps nested string dictionaries keyed first by integer.
 */
using System.Collections.Generic;
using UnityEngine;

public struct TranslationData
{
    /// <summary>
    /// Null in a default TranslationData until it is assigned.
    /// </summary>
    public Dictionary<int, Dictionary<string, string>> content;
};
