// Stand-in for Android.Views.ActionMode (the contextual action bar a list selection may open):
// its callback interface and menu inflater.
namespace Android.Views
{
    public abstract partial class ActionMode : Java.Lang.Object
    {
        public virtual MenuInflater MenuInflater => new MenuInflater(App.Application.Context);

        public interface ICallback
        {
            bool OnCreateActionMode(ActionMode mode, IMenu menu);
            bool OnPrepareActionMode(ActionMode mode, IMenu menu);
            bool OnActionItemClicked(ActionMode mode, IMenuItem item);
            void OnDestroyActionMode(ActionMode mode);
        }
    }
}
