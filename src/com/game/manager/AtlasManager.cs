using System.Collections.Generic;
using UnityEngine;

namespace com.game.manager
{
    /// <summary>
    /// NGUI atlases by name; art is not shipped, so each is a blank placeholder.
    /// </summary>
    public class AtlasManager
    {
        private Dictionary<string, UIAtlas> atlases = new Dictionary<string, UIAtlas>();

        public UIAtlas GetAtlas(string atlasName)
        {
            UIAtlas atlas;
            if (!atlases.TryGetValue(atlasName, out atlas) || atlas == null)
            {
                atlas = new GameObject(atlasName).AddComponent<UIAtlas>();
                atlases[atlasName] = atlas;
            }
            return atlas;
        }
    }
}
