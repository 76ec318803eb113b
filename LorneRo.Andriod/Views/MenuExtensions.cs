/*
 * Adds menu items whose icon is a coloured badge drawable, and lets callers update that drawable
 * later through the item. Add and AddSubMenu store each item's drawable in a weak table keyed by
 * the item. SetBadge and SetBackgroundColor look the drawable up there; items created any other
 * way are passed over without any change. The command overload takes an item's label, enabled
 * state and click action from an ICommand in a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Android.Graphics;
using Android.Views;
using LorneRo.Andriod.Controls;
using LorneRo.Shared.ViewModel;

namespace LorneRo.Andriod.Views
{
    /// <summary>
    /// Coloured menu items: each item added here shows a <see cref="BadgeForegroundDrawable"/> holding its
    /// background colour and badge count.
    /// </summary>
    public static partial class MenuExtensions
    {
        /// <summary>
        /// Weak keys: an entry disappears together with its menu item, so the table never keeps
        /// items alive.
        /// </summary>
        private static readonly ConditionalWeakTable<IMenuItem, BadgeForegroundDrawable> Backgrounds = new ConditionalWeakTable<IMenuItem, BadgeForegroundDrawable>();

        public static IMenuItem Add(this IMenu menu, string title, Color backgroundColor)
        {
            var menuItem = menu.Add(title);
            var background = new BadgeForegroundDrawable(menuItem, 0) { BackgroundColor = backgroundColor };
            // AddOrUpdate replaces a drawable already recorded for the same item, where Add would
            // throw.
            Backgrounds.AddOrUpdate(menuItem, background);
            menuItem.SetIcon(background);
            return menuItem;
        }

        public static IMenuItem Add(this IMenu menu, IDictionary<string, ICommand> commands, string key, Color backgroundColor)
        {
            // A missing dictionary or key returns null instead of an item; SetBadge and
            // SetBackgroundColor accept that null and return it.
            if (commands == null || !commands.TryGetValue(key, out var command))
            {
                return null;
            }

            var menuItem = menu.Add((command as DelegateCommand)?.Label ?? key, backgroundColor);
            // The enabled state is read once, here; nothing in this method follows later changes
            // to CanExecute.
            menuItem.SetEnabled(command.CanExecute(null));
            menuItem.SetOnMenuItemClickListener(new OnClickListenerDelegate<IMenuItem>(() => command.Execute(null)));
            return menuItem;
        }

        public static ISubMenu AddSubMenu(this IMenu menu, string title, Color backgroundColor)
        {
            var subMenu = menu.AddSubMenu(title);
            var background = new BadgeForegroundDrawable(subMenu.Item, 0) { BackgroundColor = backgroundColor };
            Backgrounds.AddOrUpdate(subMenu.Item, background);
            subMenu.Item.SetIcon(background);
            return subMenu;
        }

        public static IMenuItem AddDone(this IMenu menu, Action done)
        {
            var menuItem = menu.Add("Done", ApeAndriodApp.PrimaryButtonColor);
            // Always keeps Done on the action bar, with its text shown.
            menuItem.SetShowAsAction(ShowAsAction.Always | ShowAsAction.WithText);
            menuItem.SetOnClick(done);
            return menuItem;
        }

        public static IMenuItem SetBadge(this IMenuItem menuItem, int badge)
        {
            if (menuItem != null && Backgrounds.TryGetValue(menuItem, out var background))
            {
                background.Badge = badge;
            }
            return menuItem;
        }

        public static IMenuItem SetBackgroundColor(this IMenuItem menuItem, Color backgroundColor)
        {
            if (menuItem != null && Backgrounds.TryGetValue(menuItem, out var background))
            {
                background.BackgroundColor = backgroundColor;
            }
            return menuItem;
        }
    }
}
