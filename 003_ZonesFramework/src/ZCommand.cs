/*
 * Holds the definition of a command: its display text, whether it is enabled or custom, a CmdWith
 * flag and its target scope. The scope is held in WorksWithAll and in WorksWithList, a list of
 * Guids, with EmptyTargetListText stored alongside. Both constructors give the command a fresh
 * Guid Id, set WorksWithAll to true and start with an empty list. A new command therefore applies
 * to all objects until configured otherwise.
 */
using System;
using System.Collections.Generic;

using static ZonesFramework.Enums;

namespace ZonesFramework
{
    [Serializable]
    public class ZCommand
    {
        // vars
        private Guid id;
        private string text;
		private Boolean cmdWith;
		/// <summary>
		/// Enabled, Custom and CmdWith are never set by the constructors, so they start false.
		/// </summary>
		private Boolean enabled;
		private Boolean custom;
        private Boolean workswithall; // true = command applies to all objects
        /// <summary>
        /// Both constructors create this list empty, but the setter accepts any list, including
        /// null.
        /// </summary>
        private List<Guid> workswithlist;
        /// <summary>
        /// Null unless assigned, since no constructor sets it.
        /// </summary>
        private string emptytargetlisttext;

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
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }
        //=====================================================

        //=====================================================
        public Boolean CmdWith
		{
			get
			{
				return cmdWith;
			}
			set
			{
				cmdWith = value;
			}
		}
        //=====================================================

        //=====================================================
        public Boolean Enabled
		{
			get
			{
				return enabled;
			}
			set
			{
				enabled = value;
			}
		}
        //=====================================================

        //=====================================================
        public Boolean Custom
		{
			get
			{
				return custom;
			}
			set
			{
				custom = value;
			}
		}
        //=====================================================

        //=====================================================
        public Boolean WorksWithAll
        {
            get
            {
                return workswithall;
            }
            set
            {
                workswithall = value;
            }
        }
        //=====================================================

        //=====================================================
        public List<Guid> WorksWithList
        {
            get
            {
                return workswithlist;
            }
            set
            {
                workswithlist = value;
            }
        }
        //=====================================================

        //=====================================================
        public string EmptyTargetListText
        {
            get
            {
                return emptytargetlisttext;
            }
            set
            {
                emptytargetlisttext = value;
            }
        }
        //=====================================================

        //=====================================================
        public ZCommand()
        {
            // Uses Guid.NewGuid directly, which yields the same kind of random Guid that
            // ZGuid.NewGuid returns.
            id = Guid.NewGuid();
            workswithall = true;
            // Starting with an empty list rather than null lets callers add Guids immediately
            // without a null check.
            workswithlist = new List<Guid>() { };
        }
        //=====================================================

        //=====================================================
        public ZCommand(string text)
        {
            id = Guid.NewGuid();
            this.text = (string)text;
            // Mirrors the parameterless constructor's defaults, so both paths produce a command
            // that applies to all objects.
            workswithall = true;
            workswithlist = new List<Guid>() { };
        }
        //=====================================================
    }
}
