using MaterialUI;
using UnityEngine;
using UnityEngine.UI;

namespace MaterialUI
{
	/// <summary>
	/// Helper for determining MaterialUI package version.
	/// </summary>
	public static class MaterialUIVersion
	{
		/// <summary>
		/// A compile-time constant, so assemblies that reference it embed this value and need
		/// rebuilding when it changes.
		/// </summary>
		public const string currentVersion = "1.1.6";
	}
}
