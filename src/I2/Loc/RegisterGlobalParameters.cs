namespace I2.Loc
{
	using UnityEngine;
	using System.Collections.Generic;

	/// <summary>
	/// This script Registers itself in LocalizationManager so that all Languages will query this object containing the Game Parameters
	/// Note: This object needs to be active in order for LocalizationManager to know about it.
	/// </summary>
	public class RegisterGlobalParameters : MonoBehaviour , ILocalizationParamsManager
	{
		public virtual void OnEnable()
		{
			if (!LocalizationManager.ParamManagers.Contains (this))
			{
				LocalizationManager.ParamManagers.Add(this);
				LocalizationManager.LocalizeAll(true);
			}
		}

		public virtual void OnDisable()
		{
			LocalizationManager.ParamManagers.Remove(this);
		}

		public virtual string GetParameterValue ( string ParamName )
		{
			return null;
		}
	}

}
