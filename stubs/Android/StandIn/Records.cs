// Stand-in device, host side: what the device shows or is asked for (alerts, toasts, snackbars,
// notifications, intents, wake locks, permission requests), recorded for the host by AndroidStandIn.Phone.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Xamarin.Forms.Internals;

namespace AndroidStandIn
{
    /// <summary>A DisplayAlert shown by a page; answered by Phone.AlertAnswer or later with Answer.</summary>
    public sealed class AlertRecord
    {
        readonly AlertArguments _arguments;

        internal AlertRecord(AlertArguments arguments)
        {
            _arguments = arguments;
        }

        public string Title => _arguments.Title;
        public string Message => _arguments.Message;
        public string Accept => _arguments.Accept;
        public string Cancel => _arguments.Cancel;
        public bool? Answered { get; private set; }

        /// <summary>Taps the accept (true) or cancel (false) button.</summary>
        public void Answer(bool accept)
        {
            Answered = accept;
            _arguments.SetResult(accept);
        }

        public override string ToString() => $"alert \"{Title}\": \"{Message}\" [{Accept}|{Cancel}] -> {(Answered?.ToString() ?? "pending")}";
    }

    public sealed class ToastRecord
    {
        internal ToastRecord(string text)
        {
            Text = text;
        }

        public string Text { get; }
        public bool Shown { get; internal set; }

        public override string ToString() => $"toast \"{Text}\"{(Shown ? "" : " (never shown)")}";
    }

    public sealed class SnackbarRecord
    {
        internal SnackbarRecord(Android.Views.View anchor, string text)
        {
            Anchor = anchor;
            Text = text;
        }

        public Android.Views.View Anchor { get; }
        public string Text { get; }
        public string ActionText { get; internal set; }
        public bool Shown { get; internal set; }
        internal Action<Android.Views.View> Action;

        /// <summary>Taps the action button: the handler runs on the main thread and the snackbar goes away.</summary>
        public void Click()
        {
            Shown = false;
            var action = Action;
            Phone.Post(() => action?.Invoke(Anchor));
        }

        public override string ToString() => $"snackbar \"{Text}\" [{ActionText}]";
    }

    public sealed class NotificationRecord
    {
        internal NotificationRecord(int id, Notification n)
        {
            Id = id;
            Title = n.Title;
            Text = n.Text;
            AutoCancel = n.AutoCancel;
            ContentIntent = n.ContentIntent;
        }

        public int Id { get; }
        public string Title { get; }
        public string Text { get; }
        public bool AutoCancel { get; }
        public PendingIntent ContentIntent { get; }

        /// <summary>The intents the tap would start (the last one on top).</summary>
        public IReadOnlyList<IntentRecord> Intents => ContentIntent?.Intents.Select(i => new IntentRecord(i)).ToList() ?? new List<IntentRecord>();

        /// <summary>Taps the notification in the tray: its content intent is sent, and an auto-cancel one is removed.</summary>
        public void Tap()
        {
            if (AutoCancel)
            {
                Phone.CancelNotification(this);
            }
            ContentIntent?.Send();
        }

        public override string ToString() => $"notification #{Id} \"{Title}\": \"{Text}\"";
    }

    /// <summary>A snapshot of an intent handed to the system.</summary>
    public sealed class IntentRecord
    {
        internal IntentRecord(Intent intent)
        {
            Action = intent.Action;
            Component = intent.Component;
            Type = intent.MimeType;
            Data = intent.Data?.ToString();
            Extras = intent.ExtraMap == null ? new Dictionary<string, object>() : new Dictionary<string, object>(intent.ExtraMap);
        }

        public string Action { get; }
        public Type Component { get; }
        public string Type { get; }
        public string Data { get; }
        public IReadOnlyDictionary<string, object> Extras { get; }

        public override string ToString() =>
            "intent " + (Component?.Name ?? Action) + (Type != null ? " " + Type : "") + (Data != null ? " " + Data : "") +
            string.Concat(Extras.Select(e => " " + e.Key + "=" + (e.Value is string[] a ? string.Join(",", a) : e.Value)));
    }

    public sealed class WakeLockRecord
    {
        internal WakeLockRecord(string tag)
        {
            Tag = tag;
        }

        public string Tag { get; }
        /// <summary>Acquires not yet released.</summary>
        public int Count { get; internal set; }
    }

    public sealed class PermissionRequest
    {
        internal PermissionRequest(string[] permissions)
        {
            Permissions = permissions;
        }

        public IReadOnlyList<string> Permissions { get; }
    }

    /// <summary>The permission state of the installed app and how the user answers requests.</summary>
    public sealed class PermissionPolicy
    {
        /// <summary>Permissions of the manifest that are not (or no longer) granted. Undeclared ones are never granted.</summary>
        public HashSet<string> Denied { get; } = new HashSet<string>();

        /// <summary>Permissions for which Android asks for a rationale; a refusal adds the permission, as Android does.</summary>
        public HashSet<string> Rationale { get; } = new HashSet<string>();

        /// <summary>The user's answer to a request, per permission (grant by default).</summary>
        public Func<string, bool> Answer { get; set; } = permission => true;
    }
}
