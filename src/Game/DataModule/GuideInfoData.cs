/*
 * Builds a guide text record from the guide table by ID, resolving the text ID through
 * LanguageManager and keeping the trigger ID. The default constructor uses -1 and empty text.
 */
using UnityEngine;
using Game.BaseModule;

namespace Game.DataModule
{
    public class GuideInfoData
    {
        public int guideInfoID;
        public string guideInfoText;
        public int triggerID;

        public GuideInfoData()
        {
            guideInfoID = -1;
            guideInfoText = string.Empty;
            triggerID = -1;
        }

        public GuideInfoData(int id)
        {
            guideInfoID = id;
            JaldeLio.Table.Tab_GuideInfoConfig config = JaldeLio.Table.TableManager.GetGuideInfoConfigByID(id);

            guideInfoText = LanguageManager.GetWords(config.DisId);
            triggerID = config.TriggerId;
        }
    }
}
