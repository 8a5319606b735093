using UnityEngine;
using JaldeLio.Table;

namespace Game.BaseModule
{
    /// <summary>
    /// Looks up the game's texts in the language table.
    /// </summary>
    public class LanguageManager
    {
        /// <summary>
        /// The Chinese column of the row. A missing row is logged and gives an empty string.
        /// </summary>
        public static string GetWords(int id)
        {
            Tab_LanguageConfig config = TableManager.GetLanguageConfigByID(id);
            if (config == null)
            {
                Debug.LogError("Words is NULL ID:" + id);
                return string.Empty;
            }
            return config.Chinese;
        }
    }
}
