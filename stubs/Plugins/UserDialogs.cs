// Stand-in for Acr.UserDialogs: the dialog interface the core calls (alert, confirm, toast), its
// configuration classes and the UserDialogs.Instance seam that the platform sets at start-up.

namespace Acr.UserDialogs
{
    using System;
    using System.Drawing;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Shows dialogs to the user. Every method returns a handle whose Dispose() closes the dialog.
    /// </summary>
    public interface IUserDialogs
    {
        IDisposable Alert(string message, string title = null, string okText = null);

        IDisposable Alert(AlertConfig config);

        IDisposable Confirm(ConfirmConfig config);

        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null);

        IDisposable Toast(ToastConfig cfg);
    }

    /// <summary>
    /// Holds the platform's dialog implementation.
    /// </summary>
    public static class UserDialogs
    {
        private static IUserDialogs _instance;

        /// <summary>
        /// The implementation set by the platform. Reading it before one was set throws.
        /// </summary>
        public static IUserDialogs Instance
        {
            get
            {
                var instance = Volatile.Read(ref _instance);
                if (instance == null)
                {
                    throw new InvalidOperationException("UserDialogs.Instance was read before the platform set an implementation.");
                }

                return instance;
            }
            set
            {
                Volatile.Write(ref _instance, value);
            }
        }

        /// <summary>
        /// Shows the dialogs on the device, on the activity that topActivity gives when they open.
        /// </summary>
        public static void Init(Func<Android.App.Activity> topActivity)
        {
            Instance = new DeviceUserDialogs(topActivity);
        }
    }

    /// <summary>
    /// Dialogs and toasts on the device's screen.
    /// </summary>
    public class DeviceUserDialogs : UserDialogsBase
    {
        private readonly Func<Android.App.Activity> _topActivity;

        public DeviceUserDialogs(Func<Android.App.Activity> topActivity)
        {
            _topActivity = topActivity;
        }

        public override IDisposable Alert(AlertConfig config) =>
            Show(new Android.App.AlertDialog.Builder(_topActivity())
                .SetTitle(config.Title).SetMessage(config.Message)
                .SetPositiveButton(config.OkText, (s, e) => config.OnAction?.Invoke()));

        public override IDisposable Confirm(ConfirmConfig config) =>
            Show(new Android.App.AlertDialog.Builder(_topActivity())
                .SetTitle(config.Title).SetMessage(config.Message)
                .SetPositiveButton(config.OkText, (s, e) => config.OnAction?.Invoke(true))
                .SetNegativeButton(config.CancelText, (s, e) => config.OnAction?.Invoke(false)));

        public override IDisposable Toast(ToastConfig cfg)
        {
            Android.App.Device.OnUiThread(() => Android.Widget.Toast.MakeText(_topActivity(), cfg.Message, Android.Widget.ToastLength.Short).Show());
            return new Closer(null);
        }

        private static IDisposable Show(Android.App.AlertDialog.Builder builder)
        {
            var dialog = builder.Create();
            Android.App.Device.OnUiThread(dialog.Show);
            return new Closer(dialog);
        }

        private sealed class Closer : IDisposable
        {
            private readonly Android.App.Dialog _dialog;

            public Closer(Android.App.Dialog dialog)
            {
                _dialog = dialog;
            }

            public void Dispose()
            {
                if (_dialog != null)
                    Android.App.Device.OnUiThread(_dialog.Dismiss);
            }
        }
    }

    /// <summary>
    /// A message with a single OK button.
    /// </summary>
    public class AlertConfig
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public string OkText { get; set; } = "OK";

        /// <summary>
        /// Runs when the OK button is pressed.
        /// </summary>
        public Action OnAction { get; set; }
    }

    /// <summary>
    /// A question with OK and Cancel buttons.
    /// </summary>
    public class ConfirmConfig
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public string OkText { get; set; } = "OK";

        public string CancelText { get; set; } = "Cancel";

        /// <summary>
        /// Runs with true when OK was pressed and false when Cancel was pressed.
        /// </summary>
        public Action<bool> OnAction { get; set; }
    }

    /// <summary>
    /// A short message that disappears by itself after Duration.
    /// </summary>
    public class ToastConfig
    {
        public ToastConfig(string message)
        {
            Message = message;
        }

        public string Message { get; set; }

        public Color? BackgroundColor { get; set; }

        public Color? MessageTextColor { get; set; }

        public TimeSpan Duration { get; set; } = TimeSpan.FromSeconds(3);
    }

    /// <summary>
    /// Base for implementations: the string overloads are built on the config-based members.
    /// </summary>
    public abstract class UserDialogsBase : IUserDialogs
    {
        public abstract IDisposable Alert(AlertConfig config);

        public abstract IDisposable Confirm(ConfirmConfig config);

        public abstract IDisposable Toast(ToastConfig cfg);

        public virtual IDisposable Alert(string message, string title = null, string okText = null)
        {
            var config = new AlertConfig { Message = message, Title = title };
            if (okText != null)
            {
                config.OkText = okText;
            }

            return Alert(config);
        }

        public virtual Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null)
        {
            var result = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            var config = new ConfirmConfig
            {
                Message = message,
                Title = title,
                OnAction = confirmed => result.TrySetResult(confirmed)
            };
            if (okText != null)
            {
                config.OkText = okText;
            }
            if (cancelText != null)
            {
                config.CancelText = cancelText;
            }

            var dialog = Confirm(config);
            if (cancelToken.HasValue)
            {
                // Cancelling closes the dialog and cancels the task.
                var registration = cancelToken.Value.Register(() =>
                {
                    dialog?.Dispose();
                    result.TrySetCanceled();
                });
                result.Task.ContinueWith(_ => registration.Dispose(), TaskScheduler.Default);
            }

            return result.Task;
        }
    }
}
