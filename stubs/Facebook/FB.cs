// Stand-in for the social SDK's log-in service (Facebook.Unity): a plain stand-in.
namespace Facebook.Unity {

	public static class FB {
	}
}
