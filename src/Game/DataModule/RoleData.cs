/*
 * Builds a character record from the role table by ID, with the name localized and the avatar and
 * extra wearing names copied. The default constructor leaves an empty record with -1 IDs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.DataModule
{
    public class RoleData
    {
        public int roleID;
        public string roleName;
        public string avatar_2dName;
        public string avatar_3dName;
        public string extra_wearing;
        public List<int> clothList;
        public int listOrder;

        public RoleData()
        {
            roleID = -1;
            roleName = string.Empty;
            avatar_2dName = string.Empty;
            avatar_3dName = string.Empty;
            extra_wearing = string.Empty;

            clothList = new List<int>();
            listOrder = -1;
        }

        public RoleData(int id)
        {
            roleID = id;
            JaldeLio.Table.Tab_RoleConfig config = JaldeLio.Table.TableManager.GetRoleConfigByID(id);

            roleName = Game.BaseModule.LanguageManager.GetWords(config.NameId);
            avatar_2dName = config.Avatar2d;
            avatar_3dName = config.Avatar3d;
            extra_wearing = config.ExtraWearing;

            clothList = new List<int>();
            // Scans the row's three clothing slots in order and skips -1, so clothList holds zero
            // to three IDs.
            for (int i = 0; i != 3; i++)
            {
                if (config.GetClothbyIndex(i) != -1)
                {
                    clothList.Add(config.GetClothbyIndex(i));
                }
            }

            // -1 marks that the record has no list position yet.
            listOrder = -1;
        }
    }
}
