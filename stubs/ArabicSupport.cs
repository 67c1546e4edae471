// The Arabic text plug-in's namespace, which the scripts name in `using` and of which they use
// nothing.
namespace ArabicSupport { }
