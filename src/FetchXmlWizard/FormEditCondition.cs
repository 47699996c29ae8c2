/*
 * A dialog for editing one FetchCondition. The user first picks an attribute from the entity
 * metadata, then an operator from the set allowed for that attribute's type, and then enters any
 * values one per line. The constructor builds one ConditionOperatorItem for every operator, loads
 * the attributes and preselects an existing condition. Changing the attribute rebuilds the
 * operator list from the grouping properties. EnableControls runs after each attribute, operator
 * or text change and decides which controls are on from the operator's parameter count. OK writes
 * the attribute, operator and non-blank lines back into the condition object that was passed in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralviro.CRM.Fetch;
using FetchXmlWizard.MetadataService3;

namespace FetchXmlWizard
{
    public partial class FormEditCondition : Form
    {
        #region private types

        /// <summary>
        /// Pairs one FetchConditionOperator with the text shown in ccConditionList and the number
        /// of values it needs. ToString supplies that text, and ccConditionList is Sorted in the
        /// designer, so entries appear in alphabetical order of this text.
        /// </summary>
        private class ConditionOperatorItem
        {
            private FetchConditionOperator _conditionOperator;
            private string _displayName;
            /// <summary>
            /// 0 means no value, 1 and 2 mean exactly that many, and int.MaxValue marks an open
            /// list. EnableControls, buttonOk_Click and buttonPick_Click all read it through
            /// NumParameters.
            /// </summary>
            private int _numParameters;

            /// <summary>
            /// Display text and parameter count are fixed per operator here, so an item never
            /// changes after it is built.
            /// </summary>
            public ConditionOperatorItem( FetchConditionOperator conditionOperator )
            {
                _conditionOperator = conditionOperator;

                switch ( _conditionOperator )
                {
                    case FetchConditionOperator.Equal:
                        _displayName = "Equal";
                        _numParameters = 1;
                        break;
                    case FetchConditionOperator.GreaterEqual:
                        _displayName = "Greater or equal";
                        _numParameters = 1;
                        break;
                    case FetchConditionOperator.GreaterThan:
                        _displayName = "Greater than";
                        _numParameters = 1;
                        break;
                    case FetchConditionOperator.LessEqual:
                        _displayName = "Lower or equal";
                        _numParameters = 1;
                        break;
                    case FetchConditionOperator.LessThan:
                        _displayName = "Lower than";
                        _numParameters = 1;
                        break;
                    case FetchConditionOperator.NotEqual:
                        _displayName = "Not equal";
                        _numParameters = 1;
                        break;
                    case FetchConditionOperator.Null:
                        _displayName = "Null";
                        // With no value, EnableControls turns the value box off and enables OK at
                        // once, and buttonOk_Click stores no values.
                        _numParameters = 0;
                        break;
                    case FetchConditionOperator.NotNull:
                        _displayName = "Not null";
                        _numParameters = 0;
                        break;
                    case FetchConditionOperator.In:
                        _displayName = "In a list of values";
                        // EnableControls sends any count above 2 to its default branch, which only
                        // asks for non-empty text.
                        _numParameters = int.MaxValue;
                        break;
                    case FetchConditionOperator.NotIn:
                        _displayName = "Not in a list of values";
                        _numParameters = int.MaxValue;
                        break;
                    case FetchConditionOperator.Between:
                        _displayName = "Between two values";
                        // Two values: EnableControls enables OK only when the text box holds
                        // exactly two lines.
                        _numParameters = 2;
                        break;
                    case FetchConditionOperator.NotBetween:
                        _displayName = "Not between two values";
                        _numParameters = 2;
                        break;
                    case FetchConditionOperator.Like:
                        _displayName = "Like";
                        _numParameters = 1;
                        break;
                    case FetchConditionOperator.NotLike:
                        _displayName = "Not like";
                        _numParameters = 1;
                        break;
                    case FetchConditionOperator.Yesterday:
                        _displayName = "Yesterday";
                        _numParameters = 0;
                        break;
                    case FetchConditionOperator.Today:
                        _displayName = "Today";
                        _numParameters = 0;
                        break;
                    case FetchConditionOperator.Tomorrow:
                        _displayName = "Tomorrow";
                        _numParameters = 0;
                        break;
                    case FetchConditionOperator.NextSevenDays:
                        _displayName = "In the next seven days";
                        _numParameters = 0;
                        break;
                    case FetchConditionOperator.LastSevenDays:
                        _displayName = "In the last seven days";
                        _numParameters = 0;
                        break;
                    case FetchConditionOperator.NextWeek:
                        _displayName = "In the next week";
                        _numParameters = 0;
                        break;
                    case FetchConditionOperator.LastWeek:
                        _displayName = "In the last week";
                        _numParameters = 0;
                        break;
                    case FetchConditionOperator.ThisMonth:
                        _displayName = "In this month";
                        _numParameters = 0;
                        break;
                    case FetchConditionOperator.LastMonth:
                        _displayName = "In the last month";
                        _numParameters = 0;
                        break;
                    case FetchConditionOperator.NextMonth:
                        _displayName = "In the next month";
                        _numParameters = 0;
                        break;
                    case FetchConditionOperator.On:
                        _displayName = "On a specific date";
                        _numParameters = 1;
                        break;
                    case FetchConditionOperator.OnOrBefore:
                        _displayName = "On or before a specific date";
                        _numParameters = 1;
                        break;
                    case FetchConditionOperator.OnOrAfter:
                        _displayName = "On or after a specific date";
                        _numParameters = 1;
                        break;
                    case FetchConditionOperator.ThisYear:
                        _displayName = "This year";
                        _numParameters = 0;
                        break;
                    case FetchConditionOperator.LastYear:
                        _displayName = "Last year";
                        _numParameters = 0;
                        break;
                    case FetchConditionOperator.NextYear:
                        _displayName = "Next year";
                        _numParameters = 0;
                        break;
                    case FetchConditionOperator.EqualUserId:
                        // The operators that test against the current user or business unit take
                        // no value.
                        _displayName = "Is the current user id";
                        _numParameters = 0;
                        break;
                    case FetchConditionOperator.NotEqualUserId:
                        _displayName = "Is not the current user id";
                        _numParameters = 0;
                        break;
                    case FetchConditionOperator.EqualBusinessId:
                        _displayName = "Is the business id of the current user";
                        _numParameters = 0;
                        break;
                    case FetchConditionOperator.NotEqualBusinessId:
                        _displayName = "Is not the business id of the current user";
                        _numParameters = 0;
                        break;
                    case FetchConditionOperator.LastXHours:
                        // Each of the X operators takes a single value.
                        _displayName = "In the last X hours";
                        _numParameters = 1;
                        break;
                    case FetchConditionOperator.NextXHours:
                        _displayName = "In the next X hours";
                        _numParameters = 1;
                        break;
                    case FetchConditionOperator.LastXDays:
                        _displayName = "In the last X days";
                        _numParameters = 1;
                        break;
                    case FetchConditionOperator.NextXDays:
                        _displayName = "In the next X days";
                        _numParameters = 1;
                        break;
                    case FetchConditionOperator.LastXWeeks:
                        _displayName = "In the last X weeks";
                        _numParameters = 1;
                        break;
                    case FetchConditionOperator.NextXWeeks:
                        _displayName = "In the next X weeks";
                        _numParameters = 1;
                        break;
                    case FetchConditionOperator.LastXMonths:
                        _displayName = "In the last X months";
                        _numParameters = 1;
                        break;
                    case FetchConditionOperator.NextXMonths:
                        _displayName = "In the next X months";
                        _numParameters = 1;
                        break;
                    case FetchConditionOperator.LastXYears:
                        _displayName = "In the last X years";
                        _numParameters = 1;
                        break;
                    case FetchConditionOperator.NextXYears:
                        _displayName = "In the next X years";
                        _numParameters = 1;
                        break;
                    // An operator not named above gets an empty display name and takes no value.
                    // The grouping properties below only add operators that are named in this
                    // switch.
                    default:
                        _displayName = string.Empty;
                        _numParameters = 0;
                        break;
                }
            }

            /// <summary>
            /// The operator this item stands for. The constructor and buttonOk_Click compare or
            /// copy this value.
            /// </summary>
            public FetchConditionOperator ConditionOperator
            {
                get
                {
                    return _conditionOperator;
                }
            }

            public int NumParameters
            {
                get
                {
                    return _numParameters;
                }
            }

            /// <summary>
            /// Used by the combo box for both display and sorting.
            /// </summary>
            public override string ToString()
            {
                return _displayName;
            }
        }

        #endregion
        #region private fields

        /// <summary>
        /// Holds one item per FetchConditionOperator value and is built once in the constructor.
        /// Condition() looks items up here, so every entry in ccConditionList is one of these
        /// instances and not a fresh copy.
        /// </summary>
        private ConditionOperatorItem[] _items;
        /// <summary>
        /// The object the caller passed in. It is read to preselect the attribute, operator and
        /// values, and within this class only buttonOk_Click changes it.
        /// </summary>
        private FetchCondition _condition;

        #endregion

        #region constructor

        /// <summary>
        /// InitializeComponent must run first so that the controls exist before they are filled. An
        /// existing condition is restored in this order: attribute, then operator, then values,
        /// because the operator list depends on the attribute.
        /// </summary>
        public FormEditCondition( EntityMetadata entityMetadata, FetchCondition condition )
        {
            InitializeComponent();

            _condition = condition;

            // build list of available conditions
            Array allConditions = Enum.GetValues( typeof( FetchConditionOperator ) );
            // The array is sized from the enum count, so each operator gets one slot and c ends
            // equal to the array length.
            _items = new ConditionOperatorItem[allConditions.Length];
            int c = 0;
            foreach ( FetchConditionOperator conditionOperator in allConditions )
            {
                _items[c++] = new ConditionOperatorItem( conditionOperator );
            }

            // build list of attributes
            ccAttributeList.SetEntityMetadata( entityMetadata );

            // A condition with no attribute opens with nothing selected. The designer's disabled
            // states for the operator list, OK and Pick then apply.
            if ( condition.Attribute != null)
            {
                ccAttributeList.SelectedAttributeName = condition.Attribute;
                // This search finds a match only if ccConditionList has already been filled for
                // the chosen attribute, and in this class only
                // ccAttributeList_SelectedIndexChanged fills it. Items are matched by operator
                // value.
                foreach ( ConditionOperatorItem item in ccConditionList.Items )
                {
                    if ( item.ConditionOperator == condition.ConditionOperator )
                    {
                        // Setting SelectedItem raises SelectedIndexChanged, so EnableControls runs
                        // again with the restored operator.
                        ccConditionList.SelectedItem = item;
                        break;
                    }
                }

                // Values are restored last. Assigning the text raises TextChanged, and
                // EnableControls then judges OK against the operator that was just selected.
                UpdateValues();
            }

        }

        #endregion

        #region private methods

        /// <summary>
        /// Shows each stored value on its own line by calling ToString on it, so the values 10 and
        /// 20 become the lines "10" and "20". Assigning Lines replaces the whole text and raises
        /// TextChanged, which runs EnableControls again.
        /// </summary>
        private void UpdateValues()
        {
            List<string> values = new List<string>();

            foreach ( object o in _condition.Values )
            {
                values.Add( o.ToString() );
            }

            ccValues.Lines = values.ToArray(); 
        }

        /// <summary>
        /// Searches _items in order for the entry with the given operator and returns null if none
        /// has it. Because _items holds every enum value, each call from the grouping properties
        /// finds its item.
        /// </summary>
        private ConditionOperatorItem Condition( FetchConditionOperator conditionOperator )
        {
            foreach ( ConditionOperatorItem item in _items )
            {
                if ( item.ConditionOperator == conditionOperator )
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Checks three gates in order. With no attribute, everything below the attribute box is
        /// disabled. With an attribute but no operator, only the operator list is enabled. With an
        /// operator chosen, the value box, OK and Pick are set from its NumParameters. All states
        /// are recomputed from scratch on each call, so it can run after any change.
        /// </summary>
        private void EnableControls()
        {
            AttributeMetadata attributeMetadata = ccAttributeList.SelectedAttributeMetadata;
            if ( attributeMetadata == null )
            {
                labelCondition.Enabled = false;
                ccConditionList.Enabled = false;
                labelValues.Enabled = false;
                ccValues.Enabled = false;
                buttonOk.Enabled = false;
                buttonPick.Enabled = false;
                return;
            }

            labelCondition.Enabled = true;
            ccConditionList.Enabled = true;

            // SelectedItem is null after the list is cleared and before the user picks an
            // operator, so the as-cast gives null and the value controls stay off.
            ConditionOperatorItem coi = ccConditionList.SelectedItem as ConditionOperatorItem;
            if ( coi == null )
            {
                labelValues.Enabled = false;
                ccValues.Enabled = false;
                buttonOk.Enabled = false;
                buttonPick.Enabled = false;
                return;
            }

            switch ( coi.NumParameters )
            {
                case 0:
                    labelValues.Enabled = false;
                    ccValues.Enabled = false;
                    buttonOk.Enabled = true;
                    buttonPick.Enabled = false;
                    break;
                // One value: the box becomes single-line, and OK needs at least one character. For
                // example, "5" enables OK and an empty box does not.
                case 1:
                    labelValues.Enabled = true;
                    ccValues.Enabled = true;
                    // The designer makes the box multiline, so each branch that shows values sets
                    // this again for the current operator.
                    ccValues.Multiline = false;
                    buttonOk.Enabled = ccValues.Text.Length > 0;
                    // Pick is offered only for picklist attributes, because buttonPick_Click casts
                    // the metadata to PicklistAttributeMetadata.
                    buttonPick.Enabled = ( attributeMetadata is PicklistAttributeMetadata );
                    break;
                case 2:
                    labelValues.Enabled = true;
                    ccValues.Enabled = true;
                    ccValues.Multiline = true;
                    // Lines.Length counts every line, blank ones included. So "10" and "20" on
                    // separate lines enable OK, while one line or three lines do not.
                    buttonOk.Enabled = ccValues.Lines.Length == 2;
                    buttonPick.Enabled = ( attributeMetadata is PicklistAttributeMetadata );
                    break;
                // Reached for int.MaxValue, which covers In and Not in. Any number of lines is
                // accepted as long as the text is not empty.
                default:
                    labelValues.Enabled = true;
                    ccValues.Enabled = true;
                    ccValues.Multiline = true;
                    buttonOk.Enabled = ccValues.Text.Length > 0;
                    buttonPick.Enabled = ( attributeMetadata is PicklistAttributeMetadata );
                    break;
            }

        }

        /// <summary>
        /// Rebuilds the operator list from the groups that suit the new attribute's type. An
        /// operator chosen for the previous attribute is lost because the list is cleared.
        /// </summary>
        private void ccAttributeList_SelectedIndexChanged( object sender, EventArgs e )
        {
            // This runs before the operator list is rebuilt, so it sees the previous selection.
            // Clearing the list raises no change event of its own, so the states are brought up
            // to date again once the list is refilled below.
            EnableControls();

            // populate condition list
            AttributeMetadata am = ccAttributeList.SelectedAttributeMetadata;
            // With no attribute, the EnableControls call above has already disabled everything, so
            // only emptying the list remains.
            if ( am == null )
            {
                ccConditionList.Items.Clear();
                return;
            }

            List<ConditionOperatorItem> allowedOperators = new List<ConditionOperatorItem>();
            // Equal, Not equal, Null and Not null are offered for every type, including Boolean
            // and any type the switch does not name.
            allowedOperators.AddRange( StandardItems );

            // Example counts: a DateTime attribute gets 4 standard + 26 date + 4 comparison + 2
            // list + 2 between = 38 operators. A String gets 4 + 2 + 2 = 8, and a Customer gets 4
            // + 2 = 6.
            switch ( am.Type )
            {
                case AttributeType.Customer:
                    {
                        allowedOperators.AddRange( InAListOfItems );
                        break;
                    }
                // Lookup, key and identifier attributes add the list operators plus the
                // current-user and business-unit tests, for 10 operators in all.
                case AttributeType.Lookup:
                case AttributeType.PrimaryKey:
                case AttributeType.UniqueIdentifier:
                    {
                        allowedOperators.AddRange( InAListOfItems );
                        allowedOperators.AddRange( SystemUserValues );
                        allowedOperators.AddRange( BusinessUnitValues );
                        break;
                    }
                // Owner attributes get the current-user tests but not the business-unit ones, for
                // 8 operators.
                case AttributeType.Owner:
                    {
                        allowedOperators.AddRange( InAListOfItems );
                        allowedOperators.AddRange( SystemUserValues );
                        break;
                    }
                case AttributeType.DateTime:
                    {
                        allowedOperators.AddRange( DateTimeItems );
                        allowedOperators.AddRange( ComparisonItems );
                        allowedOperators.AddRange( InAListOfItems );
                        allowedOperators.AddRange( BetweenTwoValues );
                        break;
                    }
                // Numeric, state and status attributes get 4 + 4 + 2 + 2 = 12 operators.
                case AttributeType.Decimal:
                case AttributeType.Float:
                case AttributeType.Integer:
                case AttributeType.Money:
                case AttributeType.State:
                case AttributeType.Status:
                    {
                        allowedOperators.AddRange( ComparisonItems );
                        allowedOperators.AddRange( InAListOfItems );
                        allowedOperators.AddRange( BetweenTwoValues );
                        break;
                    }
                // Picklists get the same 12 operators as numbers. In addition, EnableControls
                // turns Pick on for them once an operator that takes values is chosen.
                case AttributeType.Picklist:
                    {
                        allowedOperators.AddRange( ComparisonItems );
                        allowedOperators.AddRange( InAListOfItems );
                        allowedOperators.AddRange( BetweenTwoValues );
                        break;
                    }
                case AttributeType.String:
                    {
                        allowedOperators.AddRange( InAListOfItems );
                        allowedOperators.AddRange( LikeValues );
                        break;
                    }
                // Boolean attributes keep only the 4 standard operators.
                case AttributeType.Boolean:
                    break;
            }

            // Clearing before AddRange leaves the list holding only this attribute's operators.
            // Because the list is Sorted, the order of the groups above does not decide the order
            // shown.
            ccConditionList.Items.Clear();
            ccConditionList.Items.AddRange( allowedOperators.ToArray() );
            EnableControls();
        }

        /// <summary>
        /// Re-evaluates OK on every keystroke, since for operators that take values OK depends on
        /// the text.
        /// </summary>
        private void ccValues_TextChanged( object sender, EventArgs e )
        {
            EnableControls();
        }

        /// <summary>
        /// Builds a new list on every read, filled with the shared instances from _items. Of these
        /// 26 operators, On, OnOrBefore, OnOrAfter and the ten X operators take one value each, and
        /// the other 13 take none.
        /// </summary>
        private List<ConditionOperatorItem> DateTimeItems
        {
            get
            {
                List<ConditionOperatorItem> items = new List<ConditionOperatorItem>();

                items.Add( Condition( FetchConditionOperator.Yesterday ) );
                items.Add( Condition( FetchConditionOperator.Today ) );
                items.Add( Condition( FetchConditionOperator.Tomorrow ) );
                items.Add( Condition( FetchConditionOperator.NextSevenDays ) );
                items.Add( Condition( FetchConditionOperator.LastSevenDays ) );
                items.Add( Condition( FetchConditionOperator.NextWeek ) );
                items.Add( Condition( FetchConditionOperator.LastWeek ) );
                items.Add( Condition( FetchConditionOperator.ThisMonth ) );
                items.Add( Condition( FetchConditionOperator.LastMonth ) );
                items.Add( Condition( FetchConditionOperator.NextMonth ) );
                items.Add( Condition( FetchConditionOperator.On ) );
                items.Add( Condition( FetchConditionOperator.OnOrBefore ) );
                items.Add( Condition( FetchConditionOperator.OnOrAfter ) );
                items.Add( Condition( FetchConditionOperator.ThisYear ) );
                items.Add( Condition( FetchConditionOperator.LastYear ) );
                items.Add( Condition( FetchConditionOperator.NextYear ) );
                items.Add( Condition( FetchConditionOperator.LastXHours ) );
                items.Add( Condition( FetchConditionOperator.NextXHours ) );
                items.Add( Condition( FetchConditionOperator.LastXDays ) );
                items.Add( Condition( FetchConditionOperator.NextXDays ) );
                items.Add( Condition( FetchConditionOperator.LastXWeeks ) );
                items.Add( Condition( FetchConditionOperator.NextXWeeks ) );
                items.Add( Condition( FetchConditionOperator.LastXMonths ) );
                items.Add( Condition( FetchConditionOperator.NextXMonths ) );
                items.Add( Condition( FetchConditionOperator.LastXYears ) );
                items.Add( Condition( FetchConditionOperator.NextXYears ) );

                return items;
            }
        }

        /// <summary>
        /// Null and Not null take no value, while Equal and Not equal take one.
        /// </summary>
        private List<ConditionOperatorItem> StandardItems
        {
            get
            {
                List<ConditionOperatorItem> items = new List<ConditionOperatorItem>();

                items.Add( Condition( FetchConditionOperator.Equal ) );
                items.Add( Condition( FetchConditionOperator.NotEqual ) );
                items.Add( Condition( FetchConditionOperator.Null ) );
                items.Add( Condition( FetchConditionOperator.NotNull ) );

                return items;
            }
        }

        /// <summary>
        /// Each comparison takes exactly one value.
        /// </summary>
        private List<ConditionOperatorItem> ComparisonItems
        {
            get
            {
                List<ConditionOperatorItem> items = new List<ConditionOperatorItem>();

                items.Add( Condition( FetchConditionOperator.GreaterEqual ) );
                items.Add( Condition( FetchConditionOperator.GreaterThan ) );
                items.Add( Condition( FetchConditionOperator.LessEqual ) );
                items.Add( Condition( FetchConditionOperator.LessThan ) );

                return items;
            }
        }

        /// <summary>
        /// Both operators take an open list, entered one value per line.
        /// </summary>
        private List<ConditionOperatorItem> InAListOfItems
        {
            get
            {
                List<ConditionOperatorItem> items = new List<ConditionOperatorItem>();

                items.Add( Condition( FetchConditionOperator.In ) );
                items.Add( Condition( FetchConditionOperator.NotIn ) );

                return items;
            }
        }

        /// <summary>
        /// Both operators take exactly two values.
        /// </summary>
        private List<ConditionOperatorItem> BetweenTwoValues
        {
            get
            {
                List<ConditionOperatorItem> items = new List<ConditionOperatorItem>();

                items.Add( Condition( FetchConditionOperator.Between ) );
                items.Add( Condition( FetchConditionOperator.NotBetween ) );

                return items;
            }
        }

        /// <summary>
        /// Neither operator takes a value.
        /// </summary>
        private List<ConditionOperatorItem> SystemUserValues
        {
            get
            {
                List<ConditionOperatorItem> items = new List<ConditionOperatorItem>();

                items.Add( Condition( FetchConditionOperator.EqualUserId ) );
                items.Add( Condition( FetchConditionOperator.NotEqualUserId ) );

                return items;
            }
        }

        /// <summary>
        /// Neither operator takes a value.
        /// </summary>
        private List<ConditionOperatorItem> BusinessUnitValues
        {
            get
            {
                List<ConditionOperatorItem> items = new List<ConditionOperatorItem>();

                items.Add( Condition( FetchConditionOperator.EqualBusinessId ) );
                items.Add( Condition( FetchConditionOperator.NotEqualBusinessId ) );

                return items;
            }
        }

        /// <summary>
        /// Each takes one value.
        /// </summary>
        private List<ConditionOperatorItem> LikeValues
        {
            get
            {
                List<ConditionOperatorItem> items = new List<ConditionOperatorItem>();

                items.Add( Condition( FetchConditionOperator.Like ) );
                items.Add( Condition( FetchConditionOperator.NotLike ) );

                return items;
            }
        }

        /// <summary>
        /// Closes with Cancel and does not touch _condition. The designer also gives this button
        /// DialogResult.Cancel.
        /// </summary>
        private void buttonCancel_Click( object sender, EventArgs e )
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// OK is enabled only when both an attribute and an operator are selected, so coi is not
        /// null here. The caller's condition object is updated in place.
        /// </summary>
        private void buttonOk_Click( object sender, EventArgs e )
        {
            ConditionOperatorItem coi = ccConditionList.SelectedItem as ConditionOperatorItem;

            _condition.Attribute = ccAttributeList.SelectedAttributeName;
            _condition.ConditionOperator = coi.ConditionOperator;

            // Old values are removed first, so the condition holds exactly what the box shows. For
            // an operator with no parameters it ends up empty: switching from Equal 5 to Null
            // drops the 5.
            _condition.Values.Clear();
            if ( coi.NumParameters > 0 )
            {
                // Blank lines are skipped and each value is stored as a string, so the lines "A",
                // "" and "B" store two values.
                foreach ( string s in ccValues.Lines )
                {
                    if ( s.Length > 0 )
                    {
                        _condition.Values.Add( s );
                    }
                }
            }

            // Setting DialogResult before Close makes ShowDialog return OK to the caller.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// A new operator changes how many values are needed, so the value box, OK and Pick are
        /// re-evaluated.
        /// </summary>
        private void ccConditionList_SelectedIndexChanged( object sender, EventArgs e )
        {
            EnableControls();
        }

        /// <summary>
        /// Opens the picklist chooser for the selected attribute. It is given _condition.Values
        /// itself, not the contents of the text box.
        /// </summary>
        private void buttonPick_Click( object sender, EventArgs e )
        {
            ConditionOperatorItem coi = ccConditionList.SelectedItem as ConditionOperatorItem;
            if ( coi != null && coi.NumParameters > 0 )
            {
                // Pick is enabled only when the selected metadata is a PicklistAttributeMetadata,
                // and this cast relies on that.
                PicklistAttributeMetadata pam = (PicklistAttributeMetadata)ccAttributeList.SelectedAttributeMetadata;

                // The second argument is true for Between, Not between, In and Not in, and false
                // for operators that take one value.
                FormSelectPicklistOption form = new FormSelectPicklistOption( pam,
                    coi.NumParameters > 1,
                    _condition.Values );

                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // On OK the text box is reloaded from _condition.Values, which replaces
                    // anything typed by hand. On any other result the box is left unchanged.
                    UpdateValues();
                }
       
            }

        }


        #endregion
    }
}
