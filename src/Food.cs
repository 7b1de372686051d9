/*
 * A plate that takes body parts as ingredients: Start makes a copy of each needed part to serve as
 * a checklist, the trigger passes matching parts to AddIngredient, and once every checklist entry
 * is marked the plate turns ready and shows its finished sprite. The copies' isAdded flags are the
 * state both the trigger check and the completion count read.
 */
using UnityEngine;
using UnityEngine.AI;

public class Food : MonoBehaviour
{
    public string ID;
    public Sprite sprite;
    public BodyPart[] ingredientsNeeded;
    public BodyPart[] recipe;
    public BodyPart[] ingredientsAdded;
    public SpriteRenderer renderer;
    public BodyPart reference;
    bool canAdd;
    public bool isReady;
    private GameObject spawnPoint;
    void Start()
    {
        // Recipe copies are parented to this holder at (100, 100), away from the plate.
        spawnPoint = new GameObject();
        spawnPoint.transform.position = new Vector3(100, 100);
        foreach(BodyPart b in ingredientsAdded) 
        {
            b.isAdded = false;
        }
        recipe = new BodyPart[ingredientsNeeded.Length];
        for (int i = 0; i < ingredientsNeeded.Length; i++)
        {
            // Copies rather than the prefabs get marked, so isAdded changes stay with this plate.
            recipe[i] = Instantiate(ingredientsNeeded[i], spawnPoint.transform);
        }
    }
    void Update()
    {
        if (isReady)
        {
            renderer = GetComponent<SpriteRenderer>();
            renderer.sprite = sprite;
            foreach(BodyPart b in ingredientsAdded) 
            {
                b.GetComponent<SpriteRenderer>().sprite = null;
                
            }
            foreach(BodyPart bodyPart in recipe) 
            {
                Destroy(bodyPart);
            }
            Destroy(spawnPoint);
        }
    }
    void AddIngredient(BodyPart part)
    {
        // The array grows by one: with two parts already added, a three-slot array takes both plus
        // the new part at index 2.
        BodyPart[] temp = new BodyPart[ingredientsAdded.Length + 1];
        for (int i = 0; i < ingredientsAdded.Length; i++)
        {
            temp[i] = ingredientsAdded[i];
        }
        temp[temp.Length-1] = part;
        ingredientsAdded = new BodyPart[temp.Length];
        for (int i = 0; i < ingredientsAdded.Length; i++)
        {
            ingredientsAdded[i] = temp[i];
        }
        canAdd = false;
        Debug.Log("Ingredient added");
        // The part is snapped onto the plate, parented to it and taken out of physics so it moves
        // with the plate.
        part.transform.position = transform.position;
        part.transform.parent = transform;
        part.GetComponent<Rigidbody2D>().simulated = false;
        for(int j = 0; j < recipe.Length; j++)
        {
            // Only the first open matching entry is marked, so duplicate IDs need one part each.
            if(!recipe[j].isAdded && part.ID == recipe[j].ID)
            {
                recipe[j].isAdded = true;
                break;
            }
        }

        int addCount = 0;
        foreach(BodyPart bod in recipe)
        {
            if (bod.isAdded) 
            {
                addCount++;
            }
        }

        // With a three-entry recipe, the third matching part brings addCount to 3 and sets
        // isReady.
        if(addCount == recipe.Length)
        {
            isReady = true;
        }
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "BodyPart")
        {
            Debug.Log("Ingredient nearby");
            string ingredient = collision.GetComponent<BodyPart>().ID;
            for (int i = 0; i < recipe.Length; i++)
            {
                if(!recipe[i].isAdded && ingredient == recipe[i].ID)
                {
                    Debug.Log("Correct Ingredient");
                    // Once the plate is ready, further matching parts are not added.
                    if (!isReady) {
                        AddIngredient(collision.GetComponent<BodyPart>());
                        break;
                    }
                }
            }

        }
    }
}
