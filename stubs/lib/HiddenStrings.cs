// Stand-in for the hidden-string lookups of the shipped build (StringTable, IniStringTable,
// StringResources, LicenseGuard, ResourceKeyLookup). Their texts are not in the source and are
// not decoded: each number gives the same placeholder, "#" and the number, on every call.
// The resource sets that the code builds on hidden names (#2488, #2166, #8990 and an obfuscated
// literal name) are this stand-in's too: stubs/lib/Hidden*.resx, embedded under those names,
// hold only the keys the code reads, each valued with its own placeholder.
namespace StringTable
{
	public static class StringTable
	{
		public static string Get(int id)
		{
			return "#" + id;
		}
	}
}

namespace be.cyladex.irtable
{
	public static class StringTable
	{
		public static string gJ6dloXjtM(int id)
		{
			return global::StringTable.StringTable.Get(id);
		}
	}
}

namespace IniStringTable
{
	public static class Strings
	{
		public static string Get(int id)
		{
			return global::StringTable.StringTable.Get(id);
		}

		public static string w2UHOl9QbT(int id)
		{
			return global::StringTable.StringTable.Get(id);
		}
	}
}

namespace StringResources
{
	public static class Text2
	{
		public static string GetString(int id)
		{
			return global::StringTable.StringTable.Get(id);
		}

		public static string w2UHOl9QbT(int id)
		{
			return global::StringTable.StringTable.Get(id);
		}
	}
}

namespace LicenseChecks
{
	public static class LicenseGuard
	{
		public static string GetString(int id)
		{
			return global::StringTable.StringTable.Get(id);
		}

		public static string dgORutwUl1(int id)
		{
			return global::StringTable.StringTable.Get(id);
		}
	}
}

namespace ResourceStrings
{
	public static class ResourceKeyLookup
	{
		public static string GetKey(int id)
		{
			return global::StringTable.StringTable.Get(id);
		}
	}
}
