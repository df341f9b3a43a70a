// Stand-in for P31.RestKit: the scripts import the namespace and call nothing in it.
namespace P31.RestKit
{
	public class RestKitNamespace
	{
	}
}
