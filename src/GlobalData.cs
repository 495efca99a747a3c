/*
 * Two integer score constants, grouped under the SCORE class.
 */
using UnityEngine;

public static class SCORE
{
	public const int Deco = 10;
	public const int Monster = 500;
};
