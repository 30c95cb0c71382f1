/*
 * Three static hashtables shared across the process as caches; they stay null until assigned.
 */
using System.Collections;

internal class ShellState
{
	internal static Hashtable colorCache;
	internal static Hashtable fontCache;
	internal static Hashtable imageCache;
}
