// Stand-in for OpenNETCF.Diagnostics (Smart Device Framework): eXPerience only names it in using lines.
namespace OpenNETCF.Diagnostics
{
}
