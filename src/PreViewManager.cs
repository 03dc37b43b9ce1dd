/*
 * Spawns decorative preview sprites in bands stacked up the level as the camera climbs. Update
 * turns the camera's height into a band number kept in _rate, and each time that number rises it
 * calls RotatePreView once. RotatePreView places three random sprites one band higher, one in each
 * of the lower, middle and upper slots that GetPosYbyIndex picks. Spawned objects are queued in
 * creation order, and once _rate passes 2 each new sprite is paired with destroying the oldest, so
 * the count then stays level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PreViewManager : MonoBehaviour {

    public GameObject Sprite01;
    public GameObject Sprite02;
    public GameObject Sprite03;
    public GameObject Sprite04;
    public GameObject Sprite05;
    public GameObject MainCamera;
    /// <summary>
    /// Highest band index reached so far. Its start value of -1 means that with the camera at y 0
    /// the first Update finds band 0 and spawns a batch.
    /// </summary>
    private int _rate = -1;
    /// <summary>
    /// Spawned previews, oldest first. RotatePreView destroys them from the front.
    /// </summary>
    private Queue<GameObject> _previewsQueen = new Queue<GameObject>();

    private void Update()
    {
        // The cast truncates toward zero, so every 11.34 units of camera height make one band: y
        // 25 gives 2.2, which is band 2. Only a rise starts a batch; moving down never does.
        if ((int)(MainCamera.transform.position.y/11.34f) > _rate)
        {
            _rate = (int)(MainCamera.transform.position.y / 11.34f);
            RotatePreView();
        }
    }

    private void RotatePreView()
    {
        // Three slots per batch, matching the three cases of GetPosYbyIndex.
        for (int i = 1;i<4;i++)
        {
            // The integer Random.Range leaves out its upper bound, so id runs from 1 to 10 and
            // always hits a case, and each call enqueues exactly one object.
            CreatPreView(Random.Range(1, 11), i);
            // The new sprite is enqueued before the oldest is dequeued, so the queue is never
            // empty here.
            if(_rate>2)
            Destroy(_previewsQueen.Dequeue());
        }
    }

    private void CreatPreView(int id, int index)
    {
        GameObject go;
        // Cases 1 to 4 put a sprite left of centre, and cases 5 to 8 put the same sprite at the
        // matching right-hand x. Cases 9 and 10 do this for Sprite05. The position is set in world
        // space after parenting, so the parent's own placement does not shift it.
        switch (id)
        {
            case 1:                
                go = Instantiate(Sprite01);
                go.transform.parent = transform;
                go.transform.position = new Vector3(-2.5f, GetPosYbyIndex(index), 0);
                _previewsQueen.Enqueue(go);
                break;
            case 2:
                go = Instantiate(Sprite02);
                go.transform.parent = transform;
                go.transform.position = new Vector3(-2.1f, GetPosYbyIndex(index), 0);
                _previewsQueen.Enqueue(go);
                break;
            case 3:
                go = Instantiate(Sprite03);
                go.transform.parent = transform;
                go.transform.position = new Vector3(-2.7f, GetPosYbyIndex(index), 0);
                go.transform.localScale = new Vector3(-1, 1, 1);
                _previewsQueen.Enqueue(go);
                break;
            case 4:
                go = Instantiate(Sprite04);
                go.transform.parent = transform;
                go.transform.position = new Vector3(-2.8f, GetPosYbyIndex(index), 0);
                _previewsQueen.Enqueue(go);
                break;
            case 5:
                go = Instantiate(Sprite01);
                go.transform.parent = transform;
                go.transform.position = new Vector3(2.5f, GetPosYbyIndex(index), 0);
                go.transform.localScale = new Vector3(-1, 1, 1);
                _previewsQueen.Enqueue(go);
                break;
            case 6:
                go = Instantiate(Sprite02);
                go.transform.parent = transform;
                go.transform.position = new Vector3(2.1f, GetPosYbyIndex(index), 0);
                go.transform.localScale = new Vector3(-1, 1, 1);
                _previewsQueen.Enqueue(go);
                break;
            case 7:
                go = Instantiate(Sprite03);
                go.transform.parent = transform;
                go.transform.position = new Vector3(2.7f, GetPosYbyIndex(index), 0);
                _previewsQueen.Enqueue(go);
                break;
            case 8:
                go = Instantiate(Sprite04);
                go.transform.parent = transform;
                go.transform.position = new Vector3(2.8f, GetPosYbyIndex(index), 0);
                go.transform.localScale = new Vector3(-1, 1, 1);
                _previewsQueen.Enqueue(go);
                break;
            case 9:
                go = Instantiate(Sprite05);
                go.transform.parent = transform;
                go.transform.position = new Vector3(-1f, GetPosYbyIndex(index), 0);
                _previewsQueen.Enqueue(go);
                break;
            case 10:
                go = Instantiate(Sprite05);
                go.transform.parent = transform;
                go.transform.position = new Vector3(1f, GetPosYbyIndex(index), 0);
                go.transform.localScale = new Vector3(-1, 1, 1);
                _previewsQueen.Enqueue(go);
                break;
        }
    }

    private float GetPosYbyIndex(int index)
    {
        float posY = 0;
        switch (index)
        {
            case 1:
                posY = Random.Range(-3.3f, -1.4f);                
                break;
            case 2:
                posY = Random.Range(-1.3f, 1.3f);                
                break;
            case 3:
                posY = Random.Range(1.4f, 3.3f);                
                break;
            default:
                posY = -20;
                break;
        }
        // Lifts the slot into the band above the current one: with _rate 0 and index 2, y lands
        // between 10.04 and 12.64.
        return posY+ 11.34f * (_rate+1);
    }
    
}
