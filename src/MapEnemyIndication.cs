using UnityEngine;

/// <summary>
/// Moves a map indicator by the player's ground movement since Start.
/// </summary>
public class MapEnemyIndication : MonoBehaviour {

    public Transform player = null;

    public RectTransform playerIndicator;

    private Vector3 OriginalIndicatorPosition;

    private Vector3 OriginalPosition;
    
    private Vector3 offset = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        player = player == null ? GameObject.FindGameObjectWithTag("Player").transform : player;

        OriginalPosition = player.position;

        OriginalIndicatorPosition = playerIndicator.position;
    }
    // Update is called once per frame
    void Update()
    {
        offset = player.position - OriginalPosition;

        print(offset);

        // World x maps to indicator x and world z to indicator y.
        playerIndicator.position = new Vector3(OriginalIndicatorPosition.x + offset.x, OriginalIndicatorPosition.y + offset.z, OriginalIndicatorPosition.z);
    }
}
