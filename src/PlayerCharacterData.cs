/*
 * Fixed stat tables for four heroes over ten levels, plus a name-to-row lookup: a caller turns a
 * hero's name into a row with GetNumberFromName, then reads a table at [row][level - 1]. For
 * example Mya at level 3 is row 2, column 2, giving 45 max HP, 6 Str, 7 Spd and 5 Int.
 */
using System.Collections.Generic;

// The heroes' stat tables, indexed [hero][level - 1]; heroes in the order Nate, Tlob, Mya, K-Ken.
public static class PlayerCharacterData
{
  /// <summary>
  /// Has no hero dimension, so all heroes share this one row; its ten entries line up with the ten
  /// levels of the other tables.
  /// </summary>
  public static int[] playerNextXp = { 30, 45, 60, 80, 100, 125, 150, 180, 210, 250 };

  public static int[][] playerMaxHp = {
    new int[] { 40, 46, 52, 58, 64, 70, 76, 82, 88, 94 },
    new int[] { 30, 34, 38, 42, 46, 50, 54, 58, 62, 66 },
    new int[] { 35, 40, 45, 50, 55, 60, 65, 70, 75, 80 },
    new int[] { 45, 52, 59, 66, 73, 80, 87, 94, 101, 108 } };

  public static int[][] playerStr = {
    new int[] { 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 },
    new int[] { 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 },
    new int[] { 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 },
    new int[] { 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 } };

  public static int[][] playerSpd = {
    new int[] { 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 },
    new int[] { 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 },
    new int[] { 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 },
    new int[] { 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 } };

  public static int[][] playerInt = {
    new int[] { 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 },
    new int[] { 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 },
    new int[] { 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 },
    new int[] { 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 } };

  public static List<string>[] characterTraits = {
    new List<string> { "Courage", "Swordplay", "Leadership" },
    new List<string> { "Black Magic", "White Magic", "Wisdom" },
    new List<string> { "Fire", "Grace", "Fury" },
    new List<string> { "Endurance", "Lore", "Beast" } };

  // Index into the tables; unknown names give -1.
  public static int GetNumberFromName(string name)
  {
    // Matching is exact and case-sensitive, so "nate" gives -1. Using -1 as an index into the
    // tables throws IndexOutOfRangeException, so callers must check for it.
    switch (name)
    {
      case "Nate":
        return 0;
      case "Tlob":
        return 1;
      case "Mya":
        return 2;
      case "K-Ken":
        return 3;
    }
    return -1;
  }
}
