/*
 * Static scene navigator. Load records the scene being left and the target, then switches to the
 * loading scene; StartLoading later loads the recorded target asynchronously by its enum name.
 */
using UnityEngine.SceneManagement;

namespace Geo
{
	public static class Scene
	{
	    private const string Loading = "Loading";
	    private static NameScene _current = NameScene.Logo;

	    public static TypeProduct ShowProduct { get; private set; }
	    public static NameScene Previous { get; private set; }

		public static void Load( NameScene name )
		{
            Previous = _current;
            _current = name;
            SceneManager.LoadScene( Loading );
		}

        public static void LoadShop( TypeProduct product = TypeProduct.All )
        {
            ShowProduct = product;
            Load( NameScene.Shop );
        }

        public static void LoadPrevious()
        {
            // Load overwrites Previous, so two calls in a row bounce between the same two scenes.
            Load( Previous );
        }

        public static void StartLoading()
        {
            SceneManager.LoadSceneAsync( _current.ToString() );
        }	
	}
}
