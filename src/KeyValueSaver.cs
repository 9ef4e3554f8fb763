/*
 * Maps Vector3 keys to GameObjects by inheriting Dictionary. Keys use Vector3 equality, so
 * positions differing by tiny float errors count as different keys.
 */
using UnityEngine;
using System.Collections.Generic;

	public class KeyValueSaver : Dictionary<Vector3,GameObject>
		{
		public void SFLJESLKFJLSJKE()
		{
			RubbishCode89.AutoGBCodeBROJQWDHBZGAS();
			RubbishCode89.AutoGBCodeCHMEGBSAMEOGUL();
			RubbishCode89.AutoGBCodeDSKUDHKGQU();
			RubbishCode89.AutoGBCodeDTPGLCALT();
		}
		public void SFLJESLKFJLSJKE1()
		{
			RubbishCode89.AutoGBCodeEWHXQS();
			RubbishCode89.AutoGBCodeFOHHVRK();
			RubbishCode89.AutoGBCodeFSGHRZEFWFXUWV();
			RubbishCode89.AutoGBCodeHKDNTM();
		}
		
		}
