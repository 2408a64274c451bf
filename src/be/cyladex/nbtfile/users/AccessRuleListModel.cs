/*
 * Exposes an AccessRuleList through a single integer, ReaderKey, which switches the list between
 * no rules, one rule, and one rule per card reader of the DoipTable. The getter derives the value
 * from the list's shape. The setter reaches the requested shape by adding, removing, re-keying or
 * reusing rules, depending on the current value. Readers are the table's card input interfaces,
 * keyed by the hash code of their Address.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;

namespace be.cyladex.nbtfile.users
{
    public class AccessRuleListModel : ViewModelBase
    {
        private DoipTable _table;
        private AccessRuleList _accessruleList;

        public const string READERKEY_PROPERTY = "ReaderKey";

        public int ReaderKey
        {
            get
            {
                // More than one rule reads as 2 and an empty list as 0. A single rule reports its
                // own ReaderKey.
                if (_accessruleList.Count > 1)
                {
                    return 2;
                }

                if (_accessruleList.Count == 0)
                {
                    return 0;
                }

                return _accessruleList[0].ReaderKey;
            }
            set
            {
                // Assigning the current value does nothing and raises no notification. Otherwise 0
                // clears the list, and other values are handled according to the current state.
                // Any exception during the change leaves the list empty, and the notification is
                // raised in every case.
                if (ReaderKey != value)
                {
                    try
                    {
                        if (value == 0)
                        {
                            RemoveAllUSerrules();
                        }
                        else
                        {
                            switch (ReaderKey)
                            {
                                // From an empty list, 1 adds one rule keyed 1 and 2 adds one rule
                                // per card reader with the access flag false. Any other value adds
                                // a single rule with that key and the flag true. With no readers,
                                // 2 leaves the list empty. With exactly one reader, the getter
                                // then reports that reader's key instead of 2.
                                case 0:
                                    {
                                        if (value == 1)
                                        {
                                            AddDefaultAccessRule();
                                        }
                                        else if (value == 2)
                                        {
                                            AddDefaultForEachCardReader();
                                        }
                                        else
                                        {
                                            AddUserRule(value);
                                        }
                                        break;
                                    }
                                // From several rules, 1 replaces them all with one rule keyed 1.
                                // Any other value keeps only the rule with that key, or creates
                                // one if none matches.
                                case 2:
                                    {
                                        if (value == 1)
                                        {
                                            RemoveAllUsers();
                                        }
                                        else
                                        {
                                            SelectReader(value);
                                        }
                                        break;
                                    }
                                // From a single rule keyed 1, value 2 spreads it into one rule per
                                // reader. Each copies the rule's access flag and clones its
                                // Condition and Function. Other values only re-key the rule.
                                case 1:
                                    {
                                        if (value == 2)
                                        {
                                            ChangeReaderToAllCardreaders();
                                        }
                                        else
                                        {
                                            ChangeToReader(value);
                                        }
                                        break;
                                    }
                                // From a single rule for a specific key, 1 or any other value
                                // re-keys that rule in place. Value 2 rebuilds the list with one
                                // rule per reader and keeps the existing rule object for the
                                // reader whose hash matches.
                                default:
                                    {
                                        if (value == 1)
                                        {
                                            ChangeToAllReaders();
                                        }
                                        else if (value == 2)
                                        {
                                            ChangeToReaders();
                                        }
                                        else
                                        {
                                            ChangeReaderId(value);
                                        }
                                        break;
                                    }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        RemoveAllUSerrules();
                    }
                    OnPropertyChanged(READERKEY_PROPERTY);
                }
            }
        }

        private void RemoveAllUSerrules()
        {
            _accessruleList.Clear();
        }

        private void AddUserRule(int readerKey)
        {
            _accessruleList.Add(new AccessRule(readerKey, true, null, null));
        }

        private void AddDefaultForEachCardReader()
        {
            foreach (CardInputInterface reader in GetReaders())
            {
                // The key is the Address hash code, the same value ChangeToReaders compares with
                // an existing rule's key.
                _accessruleList.Add(new AccessRule(reader.Address.GetHashCode(), false, null, null));
            }
        }

        private void AddDefaultAccessRule()
        {
            AddUserRule(1);
        }

        private void ChangeToAllReaders()
        {
            _accessruleList[0].ReaderKey = 1;
        }

        private void ChangeToReaders()
        {
            // The rule is taken before Clear so it can be put back at its reader's position. If no
            // reader's hash matches, the rule is dropped.
            AccessRule access = _accessruleList[0];
            _accessruleList.Clear();
            foreach (CardInputInterface reader in GetReaders())
            {
                if (reader.Address.GetHashCode() != access.ReaderKey)
                {
                    _accessruleList.Add(new AccessRule(reader.Address, false, null, null));
                }
                else
                {
                    _accessruleList.Add(access);
                }
            }
        }
        private void ChangeReaderId(int value)
        {
            _accessruleList[0].ReaderKey = value;
        }

        private void ChangeToReader(int value)
        {
            _accessruleList[0].ReaderKey = value;
        }

        private void ChangeReaderToAllCardreaders()
        {
            // The first rule is read before Clear and serves as the template for every reader's
            // rule.
            AccessRule accessrule = _accessruleList[0];
            _accessruleList.Clear();
            foreach (CardInputInterface reader in GetReaders())
            {
                _accessruleList.Add(new AccessRule(reader.Address, accessrule.UserHasAccess, accessrule.Condition.Clone(), accessrule.Function.Clone()));
            }
        }

        private void SelectReader(int readerKey)
        {
            AccessRule readerRule = null;
            // Only the first rule with a matching key is kept, and it is found before Clear
            // empties the list.
            foreach (AccessRule rule in _accessruleList.AccessRules)
            {
                if (rule.ReaderKey == readerKey)
                {
                    readerRule = rule;
                    break;
                }
            }
            _accessruleList.Clear();
            if (readerRule != null)
            {
                _accessruleList.Add(readerRule);
            }
            else
            {
                _accessruleList.Add(new AccessRule(readerKey, true, null, null));
            }
        }

        private void RemoveAllUsers()
        {
            RemoveAllUSerrules();
            AddDefaultAccessRule();
        }


        public override void RestoreModelState()
        {
            // Replaces the list's contents with the rules held in the base class's ModelState. The
            // cast throws if that state is not an AccessRuleList.
            _accessruleList.Clear();
            foreach (AccessRule rule in ((AccessRuleList)ModelState).AccessRules)
            {
                _accessruleList.Add(rule);
            }
        }

        public List<CardInputInterface> GetReaders()
        {
            // Collects the table's input interfaces that are CardInputInterface into a new list,
            // in the dictionary's enumeration order.
            List<CardInputInterface> readers = new List<CardInputInterface>();
            foreach (KeyValuePair<int, InputInterface> input in _table.iinterfaces)
            {
                if (input.Value is CardInputInterface)
                {
                    readers.Add(input.Value as CardInputInterface);
                }
            }
            return readers;
        }

        public BindingList<AccessRuleModel> GetAccessRulesModel()
        {
            // Each call wraps the current rules in new AccessRuleModel objects. The result does
            // not follow later ReaderKey changes and has to be fetched again.
            BindingList<AccessRuleModel> accessrules = new BindingList<AccessRuleModel>();
            foreach (AccessRule rule in _accessruleList.AccessRules)
            {
                accessrules.Add(new AccessRuleModel(rule, _table));
            }
            return accessrules;
        }

        public AccessRuleListModel(DoipTable table, AccessRuleList list)
            : base(list)
        {
            // The same list is handed to the base as model state, and here it is linked to the
            // table's master code before any rule is edited.
            _table = table;
            _accessruleList = list;
            _accessruleList.SetMasterCodeReference(_table.GetMasterCode());
        }

        public ReadOnlyCollection<AccessRule> GetAccesRules()
        {
            return _accessruleList.AccessRules;
        }
    }
}
