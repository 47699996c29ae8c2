/*
 * Drives the query tree's right-click menu end to end. Each test picks menu items on the tree and
 * answers every modal dialog through a handler registered with WhenDialog before the click that
 * opens it. It then checks the tree nodes, the FetchStatement object and the generated XML text.
 * The Xml property compacts that text so assertions can match short fragments. xUnit creates a new
 * instance for each test method, so every fact starts from its own logged-on form.
 */
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FetchXmlWizard.MetadataService3;
using ralviro.CRM.Fetch;
using Xunit;
using static FetchXmlWizard.Tests.TestUtil;

namespace FetchXmlWizard.Tests
{
    /// <summary>
    /// The query tree's right-click menu in the logged-on main window, with the stand-in's metadata.
    /// </summary>
    public class FetchControlTests
    {
        /// <summary>
        /// The initializer runs once per test instance, so no query state carries over between
        /// facts.
        /// </summary>
        private readonly Form1 _form = LoggedOnForm();
        private FetchControl Tree { get { return Get<FetchControl>(_form, "ccFetch"); } }
        /// <summary>
        /// Only whitespace between a closing and an opening angle bracket is removed:
        /// "&lt;filter&gt;\n  &lt;condition" becomes "&lt;filter&gt;&lt;condition", while spaces
        /// inside attribute values are left alone.
        /// </summary>
        private string Xml { get { return Regex.Replace(Get<TextBox>(_form, "ccFetchXml").Text, @">\s+<", "><"); } }
        /// <summary>
        /// Valid only after an entity has been selected; the cast throws if the first node is not
        /// an EntityNode.
        /// </summary>
        private EntityNode Root { get { return (EntityNode)Tree.Nodes[0]; } }

        /// <summary>
        /// The mode radio button is set before any names are checked; a name missing from the list
        /// gives IndexOf -1, and SetItemChecked then throws ArgumentOutOfRangeException.
        /// </summary>
        private static void PickAttributes(FormPickAttributes dialog, string mode, params string[] names)
        {
            Get<RadioButton>(dialog, mode).Checked = true;
            CheckedListBox list = Get<CheckedListBox>(dialog, "ccAttributeList");
            foreach (string name in names)
                list.SetItemChecked(list.Items.IndexOf(name), true);
            Click(dialog, "buttonOk");
        }

        private TreeNode Child(TreeNode parent, string text)
        {
            // Matches by text prefix and returns the first hit in node order, so "Filter" also
            // finds "Filter (OR)"; throws InvalidOperationException when no child matches.
            return parent.Nodes.Cast<TreeNode>().First(n => n.Text.StartsWith(text));
        }

        [Fact]
        public void EntityAndAttributes()
        {
            CheckBox aggregate = Get<CheckBox>(_form, "ccAggregate");
            MenuPick(Tree, null, "Select Entity", "account");
            Assert.Equal("account", Tree.FetchStatement.Entity.EntityName);

            // The handler is registered before the menu click, because the dialog is modal and
            // opens during MenuClick.
            WhenDialog<FormPickAttributes>(d => PickAttributes(d, "ccAttributes", "name", "revenue"));
            MenuClick(Tree, Root, "Attributes...");
            Assert.Equal(new[] { "name (Account Name)", "revenue (Annual Revenue)" }, Root.Nodes.OfType<AttributeNode>().Select(n => n.Text));
            Assert.Contains("<attribute name=\"name\" />", Xml);

            // Aggregate mode with no names checked is expected to produce a single count column
            // aliased "count" and to tick the main window's aggregate box.
            WhenDialog<FormPickAttributes>(d => PickAttributes(d, "ccAggregate"));
            MenuClick(Tree, Root, "Attributes...");
            Assert.True(aggregate.Checked);
            Assert.Contains("aggregate=\"true\"", Xml);
            Assert.Contains("aggregate=\"count\" alias=\"count\"", Xml);
            // Removing that only attribute leaves Columns null and clears the aggregate flag in
            // both the checkbox and the XML.
            MenuClick(Tree, Root.Nodes.OfType<AttributeNode>().Single(), "Remove");
            Assert.Null(Tree.FetchStatement.Entity.Columns);
            Assert.False(aggregate.Checked);
            Assert.DoesNotContain("aggregate=", Xml);

            // All-attributes mode leaves aggregate off and puts an AllAttributesNode first under
            // the entity.
            WhenDialog<FormPickAttributes>(d => PickAttributes(d, "ccAllAttributes"));
            MenuClick(Tree, Root, "Attributes...");
            Assert.False(aggregate.Checked);
            Assert.IsType<AllAttributesNode>(Root.Nodes[0]);
            Assert.Contains("<all-attributes />", Xml);

            MenuClick(Tree, Root.Nodes[0], "Remove");
            Assert.Null(Tree.FetchStatement.Entity.Columns);
        }

        [Fact]
        public void FiltersAndConditions()
        {
            MenuPick(Tree, null, "Select Entity", "account");
            WhenDialog<FormEditFilter>(d => { Get<RadioButton>(d, "ccFilterOr").Checked = true; Click(d, "buttonOk"); });
            MenuClick(Tree, Root, "Add Filter...");
            TreeNode filter = Child(Root, "Filter (OR)");

            // Results are captured inside the handler and asserted after the dialog closes. The
            // flags start true, so the later asserts pass only if the handler actually ran and
            // read a disabled OK button.
            string[] stringOperators = null, dateOperators = null;
            bool okAtStart = true, okAfterSwitch = true;
            WhenDialog<FormEditCondition>(d =>
            {
                okAtStart = Get<Button>(d, "buttonOk").Enabled;
                AttributeComboBox attributes = Get<AttributeComboBox>(d, "ccAttributeList");
                ComboBox operators = Get<ComboBox>(d, "ccConditionList");
                attributes.SelectedAttributeName = "name";
                // Picks an operator for "name" and then switches to "createdon"; the test expects
                // OK to stay disabled after the switch.
                operators.SelectedItem = operators.Items.Cast<object>().First(o => o.ToString() == "Null");
                attributes.SelectedAttributeName = "createdon";
                okAfterSwitch = Get<Button>(d, "buttonOk").Enabled;
                // Operator lists depend on attribute type: the date list must hold Today and
                // Greater than but not Like, and the string list the reverse.
                dateOperators = operators.Items.Cast<object>().Select(o => o.ToString()).ToArray();
                attributes.SelectedAttributeName = "name";
                stringOperators = operators.Items.Cast<object>().Select(o => o.ToString()).ToArray();
                operators.SelectedItem = operators.Items.Cast<object>().First(o => o.ToString() == "Like");
                Get<TextBox>(d, "ccValues").Text = "A%";
                Click(d, "buttonOk");
            });
            MenuClick(Tree, filter, "Add Condition...");
            Assert.False(okAtStart);
            Assert.False(okAfterSwitch);
            Assert.Contains("Like", stringOperators);
            Assert.DoesNotContain("Greater than", stringOperators);
            Assert.Contains("Today", dateOperators);
            Assert.Contains("Greater than", dateOperators);
            Assert.DoesNotContain("Like", dateOperators);
            Assert.Contains("<filter type=\"or\"><condition attribute=\"name\" operator=\"like\" value=\"A%\" /></filter>", Xml);

            // Adds a filter of default type under the OR filter, then changes the outer filter to
            // And; the nested empty filter is expected after the condition.
            WhenDialog<FormEditFilter>(d => Click(d, "buttonOk"));
            MenuClick(Tree, Child(Root, "Filter"), "Add Filter...");
            WhenDialog<FormEditFilter>(d => { Get<RadioButton>(d, "ccFilterAnd").Checked = true; Click(d, "buttonOk"); });
            MenuClick(Tree, Child(Root, "Filter"), "Filter Type...");
            Assert.Contains("<filter type=\"and\"><condition attribute=\"name\" operator=\"like\" value=\"A%\" /><filter type=\"and\" /></filter>", Xml);

            WhenDialog<FormEditCondition>(d => { Get<TextBox>(d, "ccValues").Text = "B%"; Click(d, "buttonOk"); });
            // A condition node's text begins with its attribute name, which is what the prefix
            // lookup relies on.
            MenuClick(Tree, Child(Child(Root, "Filter"), "name"), "Edit Condition...");
            Assert.Contains("value=\"B%\"", Xml);

            MenuClick(Tree, Child(Child(Root, "Filter"), "name"), "Remove");
            // Once both children are gone, the outer filter serializes as a self-closing tag.
            MenuClick(Tree, Child(Child(Root, "Filter"), "Filter"), "Remove");
            Assert.Contains("<filter type=\"and\" />", Xml);
            MenuClick(Tree, Child(Root, "Filter"), "Remove");
            Assert.DoesNotContain("<filter", Xml);
        }

        [Fact]
        public void PicklistOptionsArePicked()
        {
            // Metadata is read directly here, bypassing the menus, so the dialogs can be built by
            // hand.
            EntityMetadata account = FormPickLinkEntity.GetEntityMetadata(Tree.Metadata, "account");
            PicklistAttributeMetadata industry = (PicklistAttributeMetadata)account.Attributes.First(a => a.Name == "industrycode");
            // The list that the picklist dialog edits, starting with option "1".
            ArrayList values = new ArrayList { "1" };

            WhenDialog<FormSelectPicklistOption>(d =>
            {
                CheckedListBox options = Get<CheckedListBox>(d, "ccOptions");
                // With "1" already checked and the second constructor argument false, checking two
                // more items is expected to leave only one checked.
                options.SetItemChecked(1, true);
                options.SetItemChecked(2, true);
                Assert.Single(options.CheckedItems);
                // Cancelling must leave values untouched, which the assertion below confirms.
                Click(d, "buttonCancel");
            });
            new FormSelectPicklistOption(industry, false, values).ShowDialog();
            ThrowDialogError();
            Assert.Equal(new object[] { "1" }, values.ToArray());

            // An In condition holding "1"; after the pick, "1" is unchecked and items 1 and 2 are
            // checked, so the values are expected to become "2" and "3".
            FetchCondition condition = new FetchCondition("industrycode");
            condition.ConditionOperator = FetchConditionOperator.In;
            condition.Values.Add("1");
            WhenDialog<FormEditCondition>(d =>
            {
                // Registered inside the outer handler, because the picklist dialog opens only
                // while the condition dialog is showing.
                WhenDialog<FormSelectPicklistOption>(p =>
                {
                    CheckedListBox options = Get<CheckedListBox>(p, "ccOptions");
                    options.SetItemChecked(0, false);
                    options.SetItemChecked(1, true);
                    options.SetItemChecked(2, true);
                    Click(p, "buttonOk");
                });
                Click(d, "buttonPick");
                Click(d, "buttonOk");
            });
            new FormEditCondition(account, condition).ShowDialog();
            ThrowDialogError();
            Assert.Equal(new object[] { "2", "3" }, condition.Values.ToArray());

            // The form is never shown; the using block disposes it. With Equal on the string
            // attribute "name", the Pick button is expected to be disabled.
            using (FormEditCondition text = new FormEditCondition(account, new FetchCondition("name")))
            {
                ComboBox operators = Get<ComboBox>(text, "ccConditionList");
                operators.SelectedItem = operators.Items.Cast<object>().First(o => o.ToString() == "Equal");
                Assert.False(Get<Button>(text, "buttonPick").Enabled);
            }
        }

        /// <summary>
        /// group is a prefix of a top-level relationship node and relationship a prefix of one of
        /// its children; alias may be empty.
        /// </summary>
        private void AddLink(string group, string relationship, string alias, string linkType)
        {
            WhenDialog<FormPickLinkEntity>(d =>
            {
                TreeView relationships = Get<TreeView>(d, "ccRelationships");
                relationships.SelectedNode = Child(relationships.Nodes.Cast<TreeNode>().First(n => n.Text.StartsWith(group)), relationship);
                Get<TextBox>(d, "ccAlias").Text = alias;
                Get<ComboBox>(d, "ccLinkType").SelectedItem = linkType;
                Click(d, "buttonOk");
            });
            MenuClick(Tree, Root, "Add Link Entity...");
        }

        [Fact]
        public void LinkEntities()
        {
            MenuPick(Tree, null, "Select Entity", "account");
            AddLink("many:1", "account.ownerid -> systemuser.systemuserid", "o", "Outer");
            // An empty alias with the Default link type is expected to produce a link-entity with
            // neither alias nor link-type attributes.
            AddLink("1:many", "contact.parentcustomerid -> account.accountid", "", "Default");
            Assert.Contains("<link-entity name=\"systemuser\" from=\"systemuserid\" to=\"ownerid\" alias=\"o\" link-type=\"outer\" />", Xml);
            Assert.Contains("<link-entity name=\"contact\" from=\"parentcustomerid\" to=\"accountid\" />", Xml);

            // Captured on reopening the existing link, to check that its relationship and link
            // type are preselected.
            string selected = null, linkType = null;
            WhenDialog<FormPickLinkEntity>(d =>
            {
                selected = Get<TreeView>(d, "ccRelationships").SelectedNode.Text;
                linkType = (string)Get<ComboBox>(d, "ccLinkType").SelectedItem;
                Get<TextBox>(d, "ccAlias").Text = "owner";
                Click(d, "buttonOk");
            });
            MenuClick(Tree, Child(Root, "systemuser"), "Edit Link Entity...");
            Assert.Equal("account.ownerid -> systemuser.systemuserid", selected);
            Assert.Equal("Outer", linkType);
            Assert.Contains("<link-entity name=\"systemuser\" from=\"systemuserid\" to=\"ownerid\" alias=\"owner\" link-type=\"outer\" />", Xml);

            MenuClick(Tree, Child(Root, "contact"), "Remove");
            Assert.DoesNotContain("contact", Xml);
        }

        [Fact]
        public void Orders()
        {
            MenuPick(Tree, null, "Select Entity", "account");
            // A new order starts ascending; the node's "Descending" item flips it to true.
            MenuPick(Tree, Root, "Add Order", "name");
            Assert.Contains("<order attribute=\"name\" descending=\"false\" />", Xml);
            MenuClick(Tree, Child(Root, "Order by name"), "Descending");
            Assert.Contains("<order attribute=\"name\" descending=\"true\" />", Xml);
            MenuClick(Tree, Child(Root, "Order by name"), "Remove");
            Assert.DoesNotContain("<order", Xml);
        }
    }
}
