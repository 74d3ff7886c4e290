using UnityEngine;

/// <summary>
/// Makes the bullet of a BulletName; it stays hidden until it is fired.
/// </summary>
public class BulletFactory
{
    public static Bullet CreateBullet(Role role, Vector3 startPos, Vector3 endPos, int bulletName)
    {
        Bullet bullet = new Bullet(role, startPos, endPos, 0, 0, bulletName);
        bullet.Init(bulletName);
        return bullet;
    }
}
