// Stand-in for the MvvmCross core members that only the other app's classes in the Android
// project use: the typed command interface (MvvmCross.Core.ViewModels) and the property injector
// (MvvmCross.Platform.IoC) that the linker file names.
namespace MvvmCross.Core.ViewModels
{
    public interface IMvxCommand<T> : IMvxCommand
    {
        void Execute(T parameter);
    }
}

namespace MvvmCross.Platform.IoC
{
    public class MvxPropertyInjector
    {
    }
}
