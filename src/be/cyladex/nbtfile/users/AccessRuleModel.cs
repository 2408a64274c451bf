using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.users
{
	/// <summary>
	/// View model of one access rule for the reader panel: every edit goes straight to the rule.
	/// The table is the one the rule's reader and functions belong to.
	/// </summary>
	public class AccessRuleModel : ViewModelBase
	{
		public const string ACCESS_PROPERTY = "Access";
		public const string CONDITION_PROPERTY = "Condition";
		public const string FUNCTION_PROPERTY = "Function";

		private readonly AccessRule mRule;

		public AccessRuleModel(AccessRule rule, DoipTable table)
			: base(rule)
		{
			mRule = rule;
		}

		public int ReaderKey
		{
			get { return mRule.ReaderKey; }
		}

		public bool IsReaderSpecific
		{
			get { return mRule.IsReaderSpecific; }
		}

		public bool Access
		{
			get { return mRule.UserHasAccess; }
			set
			{
				if (mRule.UserHasAccess != value)
				{
					mRule.UserHasAccess = value;
					OnPropertyChanged(ACCESS_PROPERTY);
				}
			}
		}

		public TTFncSet Condition
		{
			get { return mRule.Condition; }
			set
			{
				mRule.Condition = value ?? new TTFncSet();
				OnPropertyChanged(CONDITION_PROPERTY);
			}
		}

		public TTFncSet Function
		{
			get { return mRule.Function; }
			set
			{
				mRule.Function = value ?? new TTFncSet();
				OnPropertyChanged(FUNCTION_PROPERTY);
			}
		}

		public override void RestoreModelState()
		{
			AccessRule saved = (AccessRule)ModelState;
			mRule.UserHasAccess = saved.UserHasAccess;
			mRule.Condition = saved.Condition.Clone();
			mRule.Function = saved.Function.Clone();
			OnPropertyChanged(ACCESS_PROPERTY);
		}
	}
}
