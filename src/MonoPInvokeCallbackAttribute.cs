/*
 * This is a stub class to support compilation of ad content targetted at the
 * Mono AOT Compiler.
 *
 * You can provide your own implementation of this class or link mono.dll with
 * the implementation to support this for deploy targets using the Mono AOT
 * Compiler.
 */
using System;
using UnityEngine;

/// <summary>
/// Lets callbacks be marked for native code; the type argument is ignored.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
	public MonoPInvokeCallbackAttribute(System.Type type) { }
		
}
