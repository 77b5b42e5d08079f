/*
 * Pointer arrow that bobs back and forth near a target point. The form without a direction chooses
 * a facing from which side of the screen centre pos lies on, and offsets the arrow 0.1 units from
 * the target. The form with a direction names the object, rotates it, and loops a move out and
 * back. Indicators calls one or the other depending on whether a direction was given.
 */
using DG.Tweening;
using UnityEngine;

public class ToolTips : MonoBehaviour
{

    public enum Direction
    {
        FACE_DEFAULT = 0,
        FACE_TOP = 1,
        FACE_BOTTOM = 2,
        FACE_LEFT = 3,
        FACE_RIGHT = 4,
        FACE_TOP_RIGHT = 5,
        FACE_BOTTOM_RIGHT = 6,
        FACE_BOTTOM_LEFT = 7,
        FACE_TOP_LEFT = 8,
    }


    void Start()
    {
    }
    public void showIndicator(Vector3 pos, string name)
    {
        //search direction
        Vector3 screenCenter = Native2dScreenUtil.GetScreenCenter();

        //defualt direction
        Direction dire = Direction.FACE_DEFAULT;
        Vector3 dirPos = pos;
        float space = 0.1f;
        // Points left of centre get a right-facing arrow placed 0.1 further left, and a band of
        // plus or minus 0.01 around the centre's y counts as level. For example, with the centre
        // at (0,0), pos (-1, 0.5) gives FACE_BOTTOM_RIGHT at (-1.1, 0.6).
        if (pos.x < screenCenter.x)
        {
            if (pos.y > screenCenter.y - 0.01f && pos.y < screenCenter.y + 0.01f)
            {
                dire = Direction.FACE_RIGHT;
                dirPos.x -= space;
            }
            else if (pos.y > screenCenter.y)
            {
                dire = Direction.FACE_BOTTOM_RIGHT;
                dirPos.x -= space;
                dirPos.y += space;
            }
            else
            {
                dire = Direction.FACE_TOP_RIGHT;
                dirPos.x -= space;
                dirPos.y -= space;
            }
        }
        else
        {
            // A point exactly at the centre's x falls in this right-hand branch.
            if (pos.y > screenCenter.y - 0.01f && pos.y < screenCenter.y + 0.01f)
            {
                dire = Direction.FACE_LEFT;
                dirPos.x += space;
            }
            else if (pos.y > screenCenter.y)
            {
                dire = Direction.FACE_BOTTOM_LEFT;
                dirPos.x += space;
                dirPos.y += space;
            }
            else
            {
                dire = Direction.FACE_TOP_LEFT;
                dirPos.x += space;
                dirPos.y -= space;
            }
        }

        //recal pos
        dirPos.z = this.transform.position.z;
        showIndicator(dirPos, dire, name);
    }

    public void showIndicator(Vector3 pos, Direction dire, string name)
    {
        gameObject.name = name;
        transform.position = pos;

        //display position
        Vector3 dest = pos;

        // If dire matches none of the branches below, this current rotation is applied again by
        // Rotate, and dest stays equal to pos, so the arrow does not move.
        Vector3 dire_rotation = transform.rotation.eulerAngles;
        //set move distance
        float moveDistance = 0.1f;
        float moveTime = 0.25f;

        // Facings map to z rotations in 45 degree steps, from FACE_BOTTOM at 0 to FACE_BOTTOM_LEFT
        // at 315. For example, FACE_RIGHT at pos (2,1) gives a dest of (1.9,1), so the arrow moves
        // 0.1 left and back.
        if (dire == Direction.FACE_BOTTOM)
        {
            dire_rotation = new Vector3(0, 0, 0);
            dest = new Vector3(pos.x, pos.y + moveDistance, pos.z);
        }
        else if (dire == Direction.FACE_BOTTOM_RIGHT)
        {
            dire_rotation = new Vector3(0, 0, 45);
            dest = new Vector3(pos.x - moveDistance, pos.y + moveDistance, pos.z);
        }
        else if (dire == Direction.FACE_RIGHT)
        {
            dire_rotation = new Vector3(0, 0, 90);
            dest = new Vector3(pos.x - moveDistance, pos.y, pos.z);
        }
        else if (dire == Direction.FACE_TOP_RIGHT)
        {
            dire_rotation = new Vector3(0, 0, 135);
            dest = new Vector3(pos.x - moveDistance, pos.y - moveDistance, pos.z);
        }
        else if (dire == Direction.FACE_TOP)
        {
            dire_rotation = new Vector3(0, 0, 180);
            dest = new Vector3(pos.x, pos.y - moveDistance, pos.z);
        }
        else if (dire == Direction.FACE_TOP_LEFT)
        {
            dire_rotation = new Vector3(0, 0, 225);
            dest = new Vector3(pos.x + moveDistance, pos.y - moveDistance, pos.z);
        }
        else if (dire == Direction.FACE_LEFT)
        {
            dire_rotation = new Vector3(0, 0, 270);
            dest = new Vector3(pos.x + moveDistance, pos.y, pos.z);
        }
        else if (dire == Direction.FACE_BOTTOM_LEFT)
        {
            dire_rotation = new Vector3(0, 0, 315);
            dest = new Vector3(pos.x + moveDistance, pos.y + moveDistance, pos.z);
        }

        // Rotate adds to the current rotation instead of setting it, so calling this again on the
        // same tip turns it further.
        transform.Rotate(dire_rotation);

        //using DoTWeen
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(transform.DOMove(dest, moveTime));
        mySequence.Append(transform.DOMove(pos, moveTime));
        // Each round trip takes 0.5 s, so 10000 loops last about 83 minutes. The sequence is not
        // killed here.
        mySequence.Play().SetLoops(10000);

    }


}
