/*
 * Shared base of users and groups: an id, a name and an AccessRuleList, read from and written to
 * NBT text. InitFromNbt takes the id and name from fields 1 and 2 of a ';'-split header line.
 * ProcesLineFromNbt then dispatches each following line by its first character: ';' goes to the
 * subclass option hook, '=' becomes a new access rule, and anything else goes to the rule list
 * itself. WriteToNbt writes only the rules, so subclasses write their own lines first.
 */
using System;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.users
{
    public abstract class UserGroupBase : NbtObject, IDeviceSearchable
    {
        public int mId;
        public AccessRuleList AccessRules;
        
        internal virtual void CopyStateTo(UserGroupBase ugb)
        {
            // A null name leaves the target's name untouched instead of clearing it.
            if (Name != null)
            {
                ugb.Name = System.String.Copy(Name);
            }
            // Target rules are cleared and refilled with clones, so the two objects share no
            // AccessRule instances.
            ugb.AccessRules.ResetRules();
            foreach (AccessRule rule in AccessRules)
            {
                ugb.AccessRules.Add((AccessRule)rule.Clone());
            }
        }

        public override void WriteToNbt(NbtStreamWriter stwr, DoipTable table)
        {
            AccessRules.WriteToNbt(stwr, table);
        }

        public override void InitFromNbt(string line, int version)
        {
            string[] splittedLine = line.Split(new char[] { ';' });
            this.mId = int.Parse(splittedLine[1].Trim());
            Name = splittedLine[2].Trim();
        }

        public override void ProcesLineFromNbt(string line, int version, bool fixAudioZoneLoad = false)
        {
            if (line.StartsWith(";"))
            {
                this.ProcessOptionLineFromNbt(line, version);
            }
            else if (line.StartsWith("="))
            {
                AccessRule rule = new AccessRule();
                rule.InitFromNbt(line, version);
                // A rule equal to one already present is dropped, so repeated '=' lines do not
                // duplicate rules.
                bool addAccessRule = true;
                foreach (AccessRule existingRule in AccessRules)
                {
                    if (existingRule.Equals(rule))
                    {
                        addAccessRule = false;
                        break;
                    }
                }
                if (addAccessRule)
                {
                    AccessRules.Add(rule);
                }
            }
            else
            {
                // Lines without a known prefix go to the rule list, which handles them itself.
                this.AccessRules.ProcesLineFromNbt(line, version, false);
            }            
        }

        /// <summary>
        /// The default ignores option lines; User overrides it.
        /// </summary>
        protected virtual void ProcessOptionLineFromNbt(string line, int version)
        {
        }

        internal void ResetAccessRules()
        {
            this.AccessRules.ResetRules();
        }

        internal void PrintAccessRules(PrintElement pe, DoipTable table)
        {
            foreach (AccessRule rule in this.AccessRules.AccessRules)
            {
                rule.PerformSanityCheck(pe, table);
            }
        }

        public bool SearchDeviceInFunctionSets(int cen, int fnc, int ld)
        {
            foreach (AccessRule ar in this.AccessRules)
            {
                // Stops at the first rule that reports the device.
                if (ar.SearchDeviceInFunctionSets(cen, fnc, ld)) return true;
            }
            return false;
        }

        protected UserGroupBase()
            : base()
        {
            // Created here so parsing and CopyStateTo can add rules to any new instance.
            this.AccessRules = new AccessRuleList();
        }
    }
}
