// Stand-in for UnityEngine.Assertions: a failed assertion is logged as an error, or thrown as an AssertionException when raiseExceptions is set.
using System;
using System.Collections.Generic;

namespace UnityEngine.Assertions
{
	public class AssertionException : Exception
	{
		public AssertionException(string message, string userMessage) : base(userMessage != null ? userMessage + "\n" + message : message) { }
	}

	public static class Assert
	{
		public static bool raiseExceptions = false;

		static void Fail(string message, string userMessage)
		{
			if (raiseExceptions) throw new AssertionException(message, userMessage);
			Debug.LogError("Assertion failed: " + (userMessage != null ? userMessage + "\n" + message : message));
		}

		public static void IsTrue(bool condition) { IsTrue(condition, null); }
		public static void IsTrue(bool condition, string message) { if (!condition) Fail("Value was False", message); }
		public static void IsFalse(bool condition) { IsFalse(condition, null); }
		public static void IsFalse(bool condition, string message) { if (condition) Fail("Value was True", message); }
		public static void IsNull(object value) { IsNull(value, null); }
		public static void IsNull(object value, string message) { if (!IsNullValue(value)) Fail("Value was not Null", message); }
		public static void IsNotNull(object value) { IsNotNull(value, null); }
		public static void IsNotNull(object value, string message) { if (IsNullValue(value)) Fail("Value was Null", message); }
		public static void AreEqual<T>(T expected, T actual) { AreEqual(expected, actual, null); }
		public static void AreEqual<T>(T expected, T actual, string message)
		{
			if (!EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are not equal.\nExpected: " + expected + " == " + actual, message);
		}

		static bool IsNullValue(object value) { return value is Object o ? o == null : value == null; }
	}
}
