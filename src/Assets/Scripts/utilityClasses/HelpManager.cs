/*
 * Shows tutorial-style help overlays: a character speech bubble with instruction text over a
 * background object, and optionally a copy of a scene button with a bouncing arrow pointing at it.
 * showInstructionWithArrow clears any open overlay, fills the bubble through
 * showInstructionWithText, then copies the target button's look and its label or icon onto its own
 * objects. Update watches for a mouse release and raycasts to decide whether the tap dismisses the
 * overlay. Dismissal hides every overlay object and then runs the stored callback.
 */
using UnityEngine;

public class HelpManager : MonoBehaviour {

	public float time = 0f;
	public delegate void HelpManagerCallBack();
	private TextMesh mHelpText;
	public GameObject mCharacterLeft = null;
	public GameObject mCharacterRight = null;
	public GameObject mArrow;
	public GameObject mButton;
	public GameObject mTransparentImg = null;
	public  TextMesh mTextMesh;
	public GameObject mButtonImage;
	public HelpManagerCallBack onCallBack = null;

	private static HelpManager mHelpManager = null;
	/// <summary>
	/// Looks up the scene object named "HelpManager" on first access and caches its component, so
	/// that object must exist by then.
	/// </summary>
	public static HelpManager sharedManager{

		get{
			if(mHelpManager == null){ 
				GameObject support =  GameObject.Find("HelpManager");
				mHelpManager = support.GetComponent<HelpManager>();
			}
			return mHelpManager;
		}
	}

	/// <summary>
	/// Counts newlines to size the bubble: exactly one newline (two lines of text) gets a smaller
	/// bubble with larger text, and any other count gets the full-size layout. The right-hand
	/// character mirrors the x and y offsets.
	/// </summary>
	void showInstructionWithText(string insString, bool isLeft = true){
		closeInstruction();
		int count = 0;
		foreach(char c in insString){
			if(c == '\n'){
				count++;
			}
		}

		print("count value -->"+count);

		mTransparentImg.SetActive(true);

		if(isLeft){
			mCharacterLeft.SetActive(true);
			mHelpText = GameObject.Find("characterLeftText").GetComponent<TextMesh>();
		} else {
			mCharacterRight.SetActive(true);
			mHelpText = GameObject.Find("characterRightText").GetComponent<TextMesh>();
		}

		// Example with "Tap\nhere": count is 1, so the bubble scales to (2.24, 0.632, 0.8) at x
		// 1.5, and the text scales to (0.0132, 0.042, 1.2).
		if(mHelpText && count == 1){
			mHelpText.transform.parent.localScale = new Vector3(2.8f,0.79f,1f)*0.8f;
			mHelpText.transform.parent.localPosition = new Vector3(1.5f, 0.15f, 0f);	
			mHelpText.transform.localScale = new Vector3(0.011f,0.035f,1f) * 1.2f;
			if(mHelpText.name == "characterRightText"){
				mHelpText.transform.parent.localPosition = new Vector3(-1.5f, -0.15f, 0f);
			}
		}else if(mHelpText){
			mHelpText.transform.parent.localScale = new Vector3(2.8f,0.79f,1f);
			mHelpText.transform.parent.localPosition = new Vector3(1.8f, 0.15f, 0f);
			mHelpText.transform.localScale = new Vector3(0.011f,0.035f,1f);
			if(mHelpText.name == "characterRightText"){
				mHelpText.transform.parent.localPosition = new Vector3(-1.8f, -0.15f, 0f);
			}
		}
		mHelpText.text = insString;
	}

	public void showInstructionWithArrow(string insString, instructionDirection direction = instructionDirection.Left , GameObject button = null, GameObject btnTextObj = null ,HelpManagerCallBack callBack = null){
		closeInstruction();

		bool isLeft = true;
		if(direction == instructionDirection.Right){
			isLeft = false;
		}

		showInstructionWithText(insString,isLeft);
		// Replaces any earlier callback, including with null; closeInstruction never clears it.
		onCallBack = callBack;

		if(button !=null){

			mButton.SetActive(true);


			// Picks the copy path by the renderer's runtime type name. A sprite copies the sprite
			// and local scale; anything else copies the material, texture and world scale.
			string type = button.transform.renderer.GetType().Name;
			// The copy is placed at the button's x and y at a fixed depth of -0.2.
			Vector3 position= new Vector3(button.transform.position.x,button.transform.position.y,-0.2f);
			
			if(type == "SpriteRenderer"){
				SpriteRenderer s = button.GetComponent<SpriteRenderer>();
				Sprite sp = s.sprite;
				mButton.GetComponent<SpriteRenderer>().sprite = sp;
				mButton.transform.localScale = button.transform.localScale;
			
			}else{
				mButton.renderer.sharedMaterial = button.transform.renderer.sharedMaterial;
				mButton.transform.renderer.material.mainTexture = button.transform.renderer.material.mainTexture;
				mButton.transform.localScale = button.transform.lossyScale;
			}

			mButton.transform.localPosition = position;
			mButton.transform.localRotation = button.transform.localRotation;

			// A label object with a TextMesh has all its text settings copied; otherwise it is
			// treated as an image and drawn centred at a fixed 0.65 scale.
			if(btnTextObj){
				TextMesh textM = btnTextObj.GetComponent<TextMesh>();
				if(textM != null){
					mTextMesh.gameObject.SetActive(true);
					GameObject mTextMeshObj = mTextMesh.gameObject;
					mTextMeshObj.transform.localScale = btnTextObj.transform.localScale;
					mTextMeshObj.transform.localRotation = btnTextObj.transform.localRotation;
					mTextMeshObj.transform.localPosition = new Vector3(btnTextObj.transform.localPosition.x,btnTextObj.transform.localPosition.y,-0.05f);
					mTextMesh.font = textM.font;
					mTextMesh.text = textM.text;
					mTextMesh.fontSize = textM.fontSize;
					mTextMesh.anchor = textM.anchor;
					mTextMesh.alignment = textM.alignment;
					mTextMesh.color = textM.color;
					mTextMesh.fontStyle = textM.fontStyle;
					mTextMesh.richText = textM.richText;
					mTextMesh.offsetZ = textM.offsetZ;
					mTextMesh.characterSize = textM.characterSize;
					mTextMesh.tabSize = textM.tabSize;
					mTextMesh.lineSpacing = textM.lineSpacing;

				}else{
					mButtonImage.SetActive(true);
					mButtonImage.renderer.sharedMaterial = btnTextObj.transform.renderer.sharedMaterial;
					mButtonImage.transform.renderer.material.mainTexture = btnTextObj.transform.renderer.material.mainTexture;
					mButtonImage.transform.localScale = new Vector3(0.65f,0.65f,1f);
					mButtonImage.transform.localPosition = new Vector3(0,0,-0.05f);
					mButtonImage.transform.localRotation = btnTextObj.transform.localRotation;
				}


			}
			mArrow.SetActive(true);
			// Raises the arrow above the button copy by the copy's world height, then loops it
			// down 0.25 and back over `time` seconds.
			mArrow.transform.position = position + new Vector3(0,mButton.transform.lossyScale.y,-8.8f);
			iTween.MoveBy(mArrow, iTween.Hash("y", -0.25, "loopType", iTween.LoopType.pingPong, "time", time));
		}
	}

	/// <summary>
	/// Hides every overlay object but leaves onCallBack set, so onTouch can still run it
	/// afterwards.
	/// </summary>
	public void closeInstruction(){
		mTransparentImg.SetActive(false);
		mCharacterLeft.SetActive(false);
		mCharacterRight.SetActive(false);
		mArrow.SetActive(false);
		mButton.SetActive(false);
		mTextMesh.gameObject.SetActive(false);
		mButtonImage.SetActive(false);
	}

	/// <summary>
	/// Closes before calling back, so a callback that opens the next instruction is not hidden
	/// straight away.
	/// </summary>
	void onTouch(){
		closeInstruction();
		if(onCallBack !=null){
			onCallBack();
		}
	}

	void Update(){
		if(Input.GetMouseButtonUp(0)){
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			// With no button copy showing, a tap on the background dismisses; with one showing,
			// only a tap on the copy within 100 units does.
			if(!mButton.activeSelf){
				if (Physics.Raycast (ray, out hit)) {	
					if(hit.transform.name == "HelpManagerTransparentBG" ){
						onTouch();
					}
				}
				
			}else{
				if (Physics.Raycast (ray, out hit, 100)) {
					if(hit.transform.name == "HelpManagerButton" ){
						onTouch();
					}
				}
			}
		}
	}
}
