/*
 * Describes one command offered to the player: a keyword, the text shown in a menu, the
 * IsCommandWith flag and a Guid identity. Instances are plain serializable data holders. The
 * constructors either generate a new Id through ZGuid.NewGuid or accept a given one.
 */
using System;

using static ZonesFramework.Enums;

namespace ZonesFramework
{
    [Serializable]
    public class PlayerCommand
    {
        // vars
        private Guid id;
        private string keyword;
        private string menutext;
        private Boolean bcommandwith;

        //=====================================================
        public Guid Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        //=====================================================

        //=====================================================
        public string Keyword
        {
            get
            {
                return keyword;
            }
            set
            {
                keyword = value;
            }
        }
        //=====================================================

        //=====================================================
        public string MenuText
        {
            get
            {
                return menutext;
            }
            set
            {
                menutext = value;
            }
        }
        //=====================================================

        //=====================================================
        public Boolean IsCommandWith
        {
            get
            {
                return bcommandwith;
            }
            set
            {
                bcommandwith = value;
            }
        }
        //=====================================================

        //=====================================================
        public PlayerCommand()
        {
            // Only the Id is assigned here. Keyword and MenuText stay null and IsCommandWith stays
            // false until set through the properties.
            id = ZGuid.NewGuid();
        }
        //=====================================================

        //=====================================================
        public PlayerCommand(String keyword, String menutext)
        {
            id = ZGuid.NewGuid();
            this.keyword = keyword;
            this.menutext = menutext;
            // Explicitly false, matching the default that the parameterless constructor leaves in
            // place.
            bcommandwith = false;
        }
        //=====================================================

        //=====================================================
        public PlayerCommand(String keyword, String menutext, Boolean commandwith)
        {
            // Same as the two-string constructor, except that the IsCommandWith flag comes from
            // the caller.
            id = ZGuid.NewGuid();
            this.keyword = keyword;
            this.menutext = menutext;
            bcommandwith = commandwith;
        }
        //=====================================================

        //=====================================================
        public PlayerCommand(Guid id, String keyword, String menutext)
        {
            // Keeps the supplied Id instead of generating one, so a caller can recreate a command
            // with a known identity. IsCommandWith is fixed to false here.
            this.id = id;
            this.keyword = keyword;
            this.menutext = menutext;
            bcommandwith = false;
        }
        //=====================================================
    }
}
