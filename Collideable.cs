using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SuperScooter
{
    //Superclass for all objects such as scooter, enemies, enemy projectiles etc.
    //This describes any object that may interact with CollideType objects
    public class Collideable
    {
        protected Rectangle shell;          //Contains dimensions and Rectangle for collision detection
        protected Texture2D avatar;         //Contains Graphical representation
		private CollideType pass;		//Specifies type of collision

        public Collideable()
        {
            shell = new Rectangle(0, 0, 0, 0);
            avatar = null;
            pass = CollideType.Impassable;
        }


        //Returns various bounding data for the specific object
        public virtual int UpperBound
        {
            get { return shell.Top; }
        }

        public virtual int RightBound
        {
            get { return shell.Right; }
        }

        public virtual int LowerBound
        {
            get { return shell.Bottom; }
        }

        public virtual int LeftBound
        {
            get { return shell.Left; }
        }

        public virtual int Width
        {
            get { return avatar.Width; }
        }

        public virtual int Height
        {
            get { return avatar.Height; }
        }

        public virtual Rectangle BoundingRectangle
        {
            get { return shell; }
        }

        public virtual Texture2D Avatar
        {
            get { return avatar; }
            set { avatar = value; }
        }

        public virtual CollideType Pass
        {
            get { return pass; }
            set { pass = value; }
        }

        //Sets the position of the object to the parameter provided
        public virtual void SetPosition(Vector2 pos)
        {
            if(avatar != null)
                shell = new Rectangle((int)pos.X, (int)pos.Y, avatar.Width, avatar.Height);
            else
                shell = new Rectangle((int)pos.X, (int)pos.Y, Tile.SIZE, Tile.SIZE);
        }

        public virtual void ChangePosition(Vector2 change)
        {
            if (avatar != null)
                shell = new Rectangle(LeftBound + (int)change.X, UpperBound + (int)change.Y, Width, Height);
            else
                shell = new Rectangle(LeftBound + (int)change.X, UpperBound + (int)change.Y, Tile.SIZE, Tile.SIZE);
        }

        public virtual bool Collision(Collideable c)
        {
            if (this.pass == CollideType.Passable && c.pass == CollideType.Passable)
                return false;

            if (this.shell.Intersects(c.BoundingRectangle) ||
                (this.UpperBound - 1 == c.LowerBound && this.LeftBound < c.RightBound && this.RightBound > c.LeftBound) ||
                (this.RightBound + 1 == c.LeftBound && this.UpperBound < c.LowerBound && this.LowerBound > c.UpperBound) ||
                (this.LowerBound + 1 == c.UpperBound && this.LeftBound < c.RightBound && this.RightBound > c.LeftBound) ||
                (this.LeftBound - 1 == c.RightBound && this.UpperBound < c.LowerBound && this.LowerBound > c.UpperBound))
                return true;

            else
                return false;
        }

        //This method can be overridden to allow the source class to define an update method
        public virtual void Update()
        {

        }
    }
}
