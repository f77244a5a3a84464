/*
 * Chooses the chat item layout for a MessageModel. Messages sent by the current user use the "my"
 * layout, and messages received by them use the "other" layout. The user id comes from the
 * ITlsManager resolved from the Mvx container at construction.
 */
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using MvvmCross.Platform;
using SmartHome.Core.Abstractions;
using SmartHome.Core.Models;
using System;

namespace SmartHome.Droid.TemplateSelectors
{
    class MessageInfoTemplateSelector : IMvxTemplateSelector
    {
        public MessageInfoTemplateSelector()
        {
            tlsManager = Mvx.Resolve<ITlsManager>();
        }

        public int GetItemLayoutId(int fromViewType)
        {
            // Enum.TryParse accepts any numeric string, even one the enum does not define, so
            // unmatched numbers and Unknown fall through to the default layout below.
            if (Enum.TryParse(fromViewType.ToString(), out MessageType messageType))
            {
                switch (messageType)
                {
                    case MessageType.Send:
                        return Resource.Layout.item_message_my_info;

                    case MessageType.Come:
                        return Resource.Layout.item_message_other_info;
                }
            }

            return Resource.Layout.item_message_my_info;
        }

        public int GetItemViewType(object forItemObject)
        {
            if (forItemObject is MessageModel messageModel)
            {
                return (int)GetMessageType(messageModel);
            }

            return 0;
        }

        MessageType GetMessageType(MessageModel message)
        {
            // Sender is tested first, so a message both sent and received by the current user
            // counts as Send.
            if (message.SenderId == tlsManager.GetUserId)
            {
                return MessageType.Send;
            }

            if (message.ReceiverId == tlsManager.GetUserId)
            {
                return MessageType.Come;
            }

            return MessageType.Unknown;
        }

        private readonly ITlsManager tlsManager;

        enum MessageType
        {
            Unknown = 0,
            Send = 1,
            Come = 2
        }
    }
}
