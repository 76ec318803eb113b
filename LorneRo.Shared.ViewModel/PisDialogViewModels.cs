/*
 * Defines the message model passed to IApp prompts and messages, and the command type used for its
 * buttons.
 */
using System;
using System.Collections.Generic;
using VelteVik.Common;

namespace LorneRo.Shared.ViewModel {
    public class AppMessageCommand : IAppMessageCommand
    {
        public object Id { get; set; }
        public EventHandler Invoked { get; set; }
        public string Label { get; set; }
        /// <summary>
        /// The id also serves as the starting label, so "OK" is both the Id and the Label.
        /// </summary>
        public AppMessageCommand(string id)
        {
            Id = id;
            Label = id;
        }
    }
    public class AppMessage {
        /// <summary>
        /// These are shared static instances, so changing Label or Invoked on one affects every
        /// message that uses it. OkCancelCommands holds these same two objects.
        /// </summary>
        public static IAppMessageCommand OkCommand = new AppMessageCommand("OK");
        public static IAppMessageCommand CancelCommand = new AppMessageCommand("Cancel");
        public static IAppMessageCommand DismissCommand = new AppMessageCommand("Dismiss");
        public static IAppMessageCommand DeleteCommand = new AppMessageCommand("Delete");
        public static List<IAppMessageCommand> OkCancelCommands = new List<IAppMessageCommand> { OkCommand, CancelCommand };
        public string Title { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// Each message starts with its own empty list.
        /// </summary>
        public List<IAppMessageCommand> Commands { get; set; } = new List<IAppMessageCommand>();
    }
}
