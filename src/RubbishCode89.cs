using UnityEngine;

/// <summary>
/// Filler that the SFLJ... methods call; it does nothing.
/// </summary>
public class RubbishCode89
{
	public static void AutoGBCodeBROJQWDHBZGAS()
	{
	}
	public static void AutoGBCodeCHMEGBSAMEOGUL()
	{
	}
	public static void AutoGBCodeDSKUDHKGQU()
	{
	}
	public static void AutoGBCodeDTPGLCALT()
	{
	}
	public static void AutoGBCodeEWHXQS()
	{
	}
	public static void AutoGBCodeFOHHVRK()
	{
	}
	public static void AutoGBCodeFSGHRZEFWFXUWV()
	{
	}
	public static void AutoGBCodeHKDNTM()
	{
	}
}
