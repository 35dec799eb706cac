namespace SuperScooter
{
    //Describes how a tile interacts with the objects that collide with it
    public enum CollideType
    {
        Impassable,
        Passable,
        Platform,
        Enemy2Platform,
        Boundary
    }
}
