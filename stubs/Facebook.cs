// Stand-in for the Facebook SDK's namespace: only a using names it.
namespace Facebook.Unity
{
}
