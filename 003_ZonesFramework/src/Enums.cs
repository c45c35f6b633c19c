/*
 * Groups the shared named value sets as enums nested in one class, so each is referenced as
 * Enums.Name. ZObject.SetPropertyValue depends on this nesting. For an enum-typed property it
 * builds the type name "ZonesFramework.Enums+" plus the property type's name, so an enum used by a
 * settable property must be declared here. Unless a value is given, members number from 0 in the
 * order written. A field left unassigned holds the member numbered 0.
 */
using System;
using System.ComponentModel;

namespace ZonesFramework
{
    public class Enums
    {
        #region Nested type: MediaTypes

        /// <summary>
        /// Mixes lower-case file-extension members with the Screen and Character members; bmp is 0
        /// and Character is 12.
        /// </summary>
        public enum MediaTypes
        {
            bmp,
            png,
            txt,
            jpg,
            jpeg,
            gif,
            wav,
            mp3,
            ogg,
            swf,
            fdl,
            Screen,
            Character
        }

        #endregion

        #region Nested type: MediaDirectives

        public enum MediaDirectives
        {
            NoResize
        }

        #endregion

        #region Nested type: CharacterTypes

        /// <summary>
        /// None is last here, with value 2, so an unset CharacterTypes field reads as NPC, not
        /// None.
        /// </summary>
        public enum CharacterTypes
        {
            NPC,
            PC,
            None
        }

        #endregion

        #region Nested type: TaskStatus

        public enum TaskStatus
        {
            Incomplete,
            Complete
        }

        #endregion

        #region Nested type: Operators

        /// <summary>
        /// None is value 7, while the default value 0 is Equal.
        /// </summary>
        public enum Operators
        {
            Equal,
            NotEqual,
            LessThan,
            GreaterThan,
            LessThanEqualTo,
            GreaterThanEqualTo,
            Contains,
            None
        }

        #endregion

        #region Nested type: TaskState

        public enum TaskState
        {
            Active,
            Inactive
        }

        #endregion

        #region Nested type: Directions

        public enum Directions
        {
            North,
            East,
            South,
            West
        }

        #endregion

        #region Nested type: Choices

        public enum Choices
        {
            OkCancel,
            YesNo,
            Ok
        }

        #endregion

        #region Nested type: InputTypes

        public enum InputTypes
        {
            Text,
            MultipleChoice,
            TrueFalse,
            Number
        }

        #endregion

        #region Nested type: TargetDevices

        public enum TargetDevices
        {
            PocketPC,
            SmartPhone,
            Garmin
        }

        #endregion

        #region Nested type: Activities

        /// <summary>
        /// Member auto is lower case while the others are capitalised, so a name lookup that
        /// matches case exactly needs it written that way.
        /// </summary>
        public enum Activities
        {
            TourGuide,
            Puzzle,
            Fiction,
            Geocache,
            auto
        }

        #endregion

        #region Nested type: VariableTypes

        public enum VariableTypes
        {
            String,
            Number,
            Flag
        }

        #endregion

        #region Nested type: CorrectStates

        public enum CorrectStates
        {
            None,
            NotCorrect,
            Correct
        }

        #endregion

        #region Nested type: Gender

        public enum Gender
        {
            Male,
            Female,
            It
        }

        #endregion

        #region Nested type: DimensionTypes

        /// <summary>
        /// Values are set to the number of dimensions, so casting TwoD gives 2 and ThreeD gives 3.
        /// No member has the value 0, so an unset field of this type holds 0 and matches neither.
        /// </summary>
        public enum DimensionTypes
        {
            TwoD = 2,
            ThreeD = 3
        }

        #endregion

        #region Nested type: DistanceUom

        public enum DistanceUom
        {
            Feet,
            Miles,
            Meters,
            Kilometers,
            NauticalMiles
        }

        #endregion

        #region Nested type: ItemOpenStates

        /// <summary>
        /// The Description attributes here and on the item enums below carry readable text that
        /// reflection can read back; they do not change the member values.
        /// </summary>
        [Description("Is an item open or closed.")]
        public enum ItemOpenStates
        {
            None,
            Opened,
            Closed
        }

        #endregion

        #region Nested type: ItemRepresentation

        [Description("Describes an Item's existence in the real world.")]
        public enum ItemRepresentation
        {
            [Description("Item exists in the real world.")] Physical,
            [Description("Item does not exist in the real world.")] Virtual,
            [Description("Item is held inside another item.")] Contained
        }

        #endregion

        #region Nested type: ItemState

        [Description("Can an item be held, inside of or on another item.")]
        public enum ItemState
        {
            /// <summary>
            /// None is 0 here, so an unset ItemState reads as None.
            /// </summary>
            None,
            Held,
            Inside,
            On
        }

        #endregion

        #region Nested type: ItemStatus

        [Description("Is an item locked or unlocked.")]
        public enum ItemStatus
        {
            None,
            Unlocked,
            Locked
        }

        #endregion

        #region Nested type: ItemTypes

        [Description("Can the item be moved or is it stationary.")]
        public enum ItemTypes
        {
            /// <summary>
            /// In ItemTypes, unlike ItemState, Static is 0, so an unset field holds Static rather
            /// than None, which is 2.
            /// </summary>
            Static,
            Dynamic,
            None
        }

        #endregion

        #region Nested type: ShowObjectTypes

        public enum ShowObjectTypes
        {
            /// <summary>
            /// Never is 0, so an unset field of this type holds Never.
            /// </summary>
            Never,
            OnEnter,
            OnProximity,
            Always
        }

        #endregion

        #region Nested type: TimerTypes

        public enum TimerTypes
        {
            Interval,
            Countdown
        }

        #endregion

        #region Nested type: ZoneState

        [Description("A zone can be active or inactive.")]
        public enum ZoneState
        {
            Active,
            Inactive
        }

        #endregion

        #region Nested type: ZoneTypes

        public enum ZoneTypes
        {
            Vector,
            Radial
        }

        #endregion
	}
}
