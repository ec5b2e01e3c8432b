/*
 * Item counts per category, in which every member has the value 12.
 */
using UnityEngine;

/// <summary>
/// All five members share the value 12, so they compare equal as enum values.
/// </summary>
public enum TotalItem {Hair = 12, Apparel = 12, Lip = 12, EyeShadow = 12, Accessory = 12}
