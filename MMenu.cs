/*
 * Draws a screen menu of text items and tracks which one is selected. Items added without a
 * position are stacked downward from MenuPosition, with a padding gap between them. Items given a
 * position are drawn there in their own color. The selection is held twice, as currentSelection
 * and as each item's Selected flag. Each method that moves the selection clears the old flag and
 * sets the new one, so both stay in step. Previous and next navigation wraps around and skips
 * hidden items. Hiding the selected item moves the selection to the next visible one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SuperScooter
{
    class MMenu
    {
        public enum MenuType { Root, Child };

        #region Menu Item Variables

        private List<menuItem> menuList;
        private Vector2 menuPosition = new Vector2(0, 0);
        /// <summary>
        /// Pixel gap between stacked items, used while AbsolutePadding is true.
        /// </summary>
        private int menuItemPadding = 40;
        /// <summary>
        /// Multiplies the height of a space in the normal font when AbsolutePadding is false. Its
        /// default of 0 gives no gap until it is set.
        /// </summary>
        private float menuItemPaddingCoefficient;
        private int currentSelection = 0;
        private int bulletPadding = 10;

        private Texture2D bg;
        private Texture2D bullet;

        private SpriteFont normalFont;
        private SpriteFont selectedFont;
        private Color normalColor = Color.White;
        private Color selectedColor = Color.White;

        private bool visible = true;
        /// <summary>
        /// When true, stacked items are spaced by the normal font's height, so selecting an item in
        /// a larger font does not push the ones below it down.
        /// </summary>
        private bool staticItems = true;
        private bool absolutePadding = true;

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        public bool StaticItems
        {
            get { return staticItems; }
            set { staticItems = value; }
        }

        public bool AbsolutePadding
        {
            get { return absolutePadding; }
            set { absolutePadding = value; }
        }

        /// <summary>
        /// Returns 0 instead of failing when there is no list.
        /// </summary>
        public int MenuItemCount { get { return ((menuList == null) ? 0 : menuList.Count()); } }

        public Vector2 MenuPosition
        {
            get { return menuPosition; }
            set { menuPosition = value; }
        }

        public int MenuItemPadding
        {
            get { return menuItemPadding; }
            set { menuItemPadding = value; }
        }

        public float MenuItemPaddingCoefficient
        {
            get { return menuItemPaddingCoefficient; }
            set { menuItemPaddingCoefficient = value; }
        }

        public int BulletPadding
        {
            get { return bulletPadding; }
            set { bulletPadding = value; }
        }

        public SpriteFont NormalFont
        {
            get { return normalFont; }
            set { normalFont = value; }
        }

        public SpriteFont SelectedFont
        {
            get { return selectedFont; }
            set { selectedFont = value; }
        }

        public Color NormalColor
        {
            get { return normalColor; }
            set { normalColor = value; }
        }

        public Color SelectedColor
        {
            get { return selectedColor; }
            set { selectedColor = value; }
        }

        public int CurrentlySelectedIndex
        {
            get { return currentSelection; }
            set
            {
                // Needs at least one item, since the old index is read before clamping. The value
                // is clamped, so 7 in a three-item menu selects index 2 and -1 selects 0.
                // Visibility is not checked here.
                menuList[currentSelection].Selected = false;
                currentSelection = (int)MathHelper.Clamp(value, 0, (menuList.Count() - 1));
                menuList[currentSelection].Selected = true;
            }
        }

        public string CurrentlySelectedItem
        {
            get { return menuList[currentSelection].Text; }
            set
            {
                // Every match reassigns the index, so with duplicate texts the last match wins. If
                // no text matches, the selection is unchanged.
                foreach (menuItem m in menuList)
                {
                    if (m.Text == value)
                        CurrentlySelectedIndex = menuList.IndexOf(m);
                }
            }
        }

        public Texture2D BGImage
        {
            get { return bg; }
        }
        #endregion

        public MMenu(Vector2 position, Texture2D backgroundTexture, Texture2D bulletTexture, SpriteFont normalFont, SpriteFont selectedFont)
        {
            menuList = new List<menuItem>();

            currentSelection = 0;

            menuPosition = position;

            bg = backgroundTexture;
            bullet = bulletTexture;

            this.normalFont = normalFont;
            this.selectedFont = selectedFont;
        }

        //Adds a menu item onto the screen (non-absolute position)
        public void AddMenuItem(string displayText)
        {
            menuItem mi = new menuItem(displayText);

            mi.Selected = ((menuList.Count() == 0) ? true : false);

            menuList.Add(mi);

        }

        //Adds a menu item at a certain position on screen in the case that the menu does not follow a logical order
        public void AddMenuItem(string displayText, Vector2 displayPosition, Color displayColor)
        {
            menuItem mi = new menuItem(displayText, displayPosition, displayColor);

            mi.Selected = ((menuList.Count() == 0) ? true : false);

            menuList.Add(mi);
        }

        //Changes which item is currently selected
        public void SetSelected(string text)
        {
            foreach (menuItem m in menuList)
            {
                if (m.Text == text)
                {
                    // If the text is the current item, the next line clears the flag just set; the
                    // setter call after it sets the flag again and moves currentSelection.
                    m.Selected = true;
                    menuList[currentSelection].Selected = false;
                    CurrentlySelectedItem = text;
                }
            }
        }

        //Selects the previous selectable item
        public void SelectPrev()
        {
            // Requires a non-empty list. The old flag is cleared first so only the item chosen
            // below ends up selected.
            menuList[currentSelection].Selected = false;

            int tries = 0;
            do
            {
                // Wraps from the first item to the last. For example, at index 0 with item 3
                // hidden, the selection moves to 3, is skipped, and lands on 2.
                currentSelection--;     if (currentSelection < 0)        currentSelection = menuList.Count() - 1;
            }
            while (menuList[currentSelection].Visible != true && ++tries < menuList.Count());
            

            menuList[currentSelection].Selected = true;
        }

        //Selects the next selectable item
        public void SelectNext()
        {
            menuList[currentSelection].Selected = false;

            int tries = 0;
            do
            {
                // Wraps from the last item back to index 0, otherwise mirroring SelectPrev.
                currentSelection++;   if (currentSelection >= menuList.Count()) currentSelection = 0;
            }
            while (menuList[currentSelection].Visible != true && ++tries < menuList.Count());
            

            menuList[currentSelection].Selected = true;
        }

        //Checks the visibility of the item searched
        public bool MenuItemVisibility(string text)
        {
            foreach (menuItem m in menuList)
            {
                // Only the first item with this text is checked. A missing item also returns
                // false, so missing and hidden look the same.
                if (m.Text == text)
                    return m.Visible;
            }
            return false;
        }
        public bool MenuItemVisibility(int index)
        {
            if (index >= 0 && index < menuList.Count())
            {
                return menuList[index].Visible;
            }
            return false;
        }

        //Sets the visibility of the specified menu item
        public void MenuItemVisibility(string text, bool visibility)
        {
            foreach (menuItem m in menuList)
            {
                if (m.Text == text)
                {
                    m.Visible = visibility;
                    // Hiding the selected item moves the selection on; showing an item never
                    // changes the selection. Every item with this text is updated.
                    if (visibility == false && menuList.IndexOf(m) == currentSelection)
                    {
                        m.Selected = false;
                        SelectNext();
                    }
                }
            }
        }
        public void MenuItemVisibility(int index, bool visibility)
        {
            if (index >= 0 && index < menuList.Count())
            {
                menuList[index].Visible = visibility;
                // Same as the text overload, but an out-of-range index is ignored.
                if (visibility == false && index == currentSelection)
                {
                    menuList[index].Selected = false;
                    SelectNext();
                }
            }
        }

        //Draws the menu on the screen
        public void Draw(SpriteBatch spriteBatch)
        {
            //Checks if the menu is visible, if so the menu is drawn, if not then it is not 
            if (visible)
            {
                //Draws the background of the menu.
                if (bg != null)
                    spriteBatch.Draw(bg, new Vector2(0, 0), Color.White);

                // Running position for stacked items; absolute items do not advance it. A hidden
                // stacked item still advances it, leaving a gap.
                Vector2 mp = menuPosition;

                SpriteFont sf;

                foreach (menuItem m in menuList)
                {
                    //We determine which font to draw and the alignment.
                    sf = (m.Selected ? selectedFont : normalFont);

                    //Sets the draw color depending on whether the item is selected; an item placed at its own position keeps its own color.
                    if (!m.Absolute)
                        m.DrawColor = (m.Selected ? selectedColor : normalColor);

                    // Absolute items are centred on the spot the normal font's text would fill.
                    // For example, a text 100 pixels wide in the normal font and 120 in the
                    // selected font is drawn 10 pixels further left.
                    if (m.Absolute)
                        m.Draw(spriteBatch, sf, normalFont);
                    else
                    {
                        Vector2 itemPosition = mp;
                        if (staticItems)
                        {
                            // Raises a selected item by half the height difference between the
                            // fonts, so it stays centred on its slot. For example, heights of 40
                            // and 30 raise it 5 pixels.
                            int offset = (!m.Selected) ? 0 : (int)(stringDims(m.Text, selectedFont).Y - stringDims(m.Text, normalFont).Y) / 2;
                            itemPosition.Y -= offset;
                            m.Draw(spriteBatch, sf, itemPosition);
                            mp.Y += (stringDims(m.Text, normalFont).Y + getMenuItemPadding());
                        }
                        else
                        {
                            m.Draw(spriteBatch, sf, itemPosition);
                            // Here the gap follows the font actually used, so a taller selected
                            // font pushes later items down.
                            mp.Y += (stringDims(m.Text, sf).Y + getMenuItemPadding());
                        }
                    }

                }
            }
        }
        private Vector2 stringDims(string s, SpriteFont sf)
        {
            return (sf.MeasureString(s));
        }

        //Returns the value for the menu item padding
        private float getMenuItemPadding()
        {
            // For example, a space 30 pixels tall with a coefficient of 0.5 gives a 15-pixel gap.
            if (absolutePadding)
                return menuItemPadding;
            else
                return (stringDims(" ", normalFont).Y * menuItemPaddingCoefficient);
        }

        private class menuItem
        {
            private string text;
            private Color color;
            private Vector2 pos;
            private bool selected = false;
            private bool absolute = false;
            private bool visible = true;

            public string Text
            {
                get { return text; }
                set { text = value; }
            }
            public Color DrawColor
            {
                get { return color; }
                set { color = value; }
            }
            public Vector2 Position
            {
                get { return pos; }
                set { pos = value; }
            }
            public bool Selected
            {
                get { return selected; }
                set { selected = value; }
            }
            public bool Absolute
            {
                get { return absolute; }
                set { absolute = value; }
            }
            public bool Visible
            {
                get { return visible; }
                set { visible = value; }
            }

            public menuItem(string text)
            {
                this.text = text;
                // A stacked item's white color is replaced on every Draw by the menu's normal or
                // selected color.
                color = Color.White;
                selected = false;
                absolute = false;
                visible = true;
            }

            public menuItem(string text, Vector2 position, Color color)
            {
                this.text = text;
                this.color = color;
                pos = position;
                selected = false;
                // Items created with a position are marked absolute, which keeps their own color
                // and skips stacking.
                absolute = true;
                visible = true;
            }
            public void Draw(SpriteBatch sb, SpriteFont font)
            {
                if (visible)
                    sb.DrawString(font, text, new Vector2((int)(pos.X), (int)(pos.Y)), color);
            }
            public void Draw(SpriteBatch sb, SpriteFont font, SpriteFont normal)
            {
                // The computed position is cut to whole pixels before drawing.
                if (visible)
                    sb.DrawString(font, text, new Vector2((int)(pos.X + normal.MeasureString(text).X / 2 - font.MeasureString(text).X / 2), (int)(pos.Y + normal.MeasureString(text).Y / 2 - font.MeasureString(text).Y / 2)), color);
            }

            public void Draw(SpriteBatch sb, SpriteFont font, Vector2 position)
            {
                if (visible)
                    sb.DrawString(font, text, new Vector2((int)position.X, (int)position.Y), color);
            }
        }
    }
}
