namespace I2.Loc
{
	using UnityEngine;
    using System.Collections.Generic;

    /// <summary>
    /// A UGUI Text can search the parent objects for an object that Implements this interface to get Localization Parameters
    /// There are different implementations of this object: LocalizationParamsManage, GlobalLozalizationParams and RegisterGlobalParameters
    /// </summary>
	public interface ILocalizationParamsManager
	{
		string GetParameterValue(string ParamName);
	}


    /// <summary>
    /// This Component implements ILocalizationParamsManager and uses a serizalizedField to provide the parameters to localization string
    /// </summary>
	public class LocalizationParamsManager : MonoBehaviour , ILocalizationParamsManager
	{
        [System.Serializable]
        public struct ParamValue
        {
            public string Name;
            public string Value;

        }
        [SerializeField]
		public List<ParamValue> _Params = new List<ParamValue>();
		public string GetParameterValue ( string ParamName )
		{
			if (_Params!=null)
				for (int i=0, imax=_Params.Count; i<imax; ++i)
					if (_Params[i].Name == ParamName)
						return _Params[i].Value;

			return null;
		}

        public void SetParameterValue(string ParamName, string ParamValue, bool localize=true)
        {
            bool found = false;
            for (int i = 0, imax =_Params.Count; i < imax; ++i)
                if (_Params[i].Name == ParamName)
                {
                    LocalizationParamsManager.ParamValue param = _Params[i];
                    param.Value = ParamValue;
                    _Params[i] = param;
                    found = true;
                    break;
                }

            if (!found)
            {
                _Params.Add(new LocalizationParamsManager.ParamValue { Name = ParamName, Value = ParamValue });
            }

            if (localize)
                OnLocalize();
        }


        public void OnLocalize()
        {
            Localize loc = GetComponent<Localize>();
            if (loc != null)
                loc.OnLocalize(true); // Forced Re-localization
        }
    }
}
