using System;
using UnityEngine;
using UnityEngine.SceneManagement;

#if NETFX_CORE
	using Windows.Globalization;
#endif	


namespace I2.Loc
{
	#region Interfaces
	public interface IResourceManager_Bundles
	{
		T LoadFromBundle< T >( string path ) where T : UnityEngine.Object;
	}

	#endregion
}
