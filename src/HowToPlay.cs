/*
 * Shows a paged help screen. Awake registers the static instance and finds the content and button
 * children. Start scales the full-screen content and the buttons, then loads page 0. The static
 * nextPage and prevPage step the index with wrap-around over m_howToTextureList, and Prev and Next
 * are hidden when there is at most one page.
 */
using System.Collections.Generic;
using UnityEngine;

public class HowToPlay : MonoBehaviour {
	protected static HowToPlay m_howTo;	
	public Texture2D m_backButtonTexture;
	public Texture2D m_nextButtonTexture;
	public Texture2D m_prevButtonTexture;
	public List<Texture2D> m_howToTextureList;

	protected GameObject m_howToContent;
	protected GameObject m_btnBack;
	protected GameObject m_btnNext;
	protected GameObject m_btnPrev;
    protected int m_howToIndex;

	// Use this for initialization
	void Awake () {
		// nextPage and prevPage go through this field, so they need an instance that has run
		// Awake. If there are several instances, the last one to run Awake wins.
		m_howTo = this;
		m_howToContent = transform.Find("HowToContent").gameObject;
		m_btnBack = transform.Find("HowToBtnBack").gameObject;
		m_btnNext = transform.Find("HowToBtnNext").gameObject;
		m_btnPrev = transform.Find("HowToBtnPrev").gameObject;
	}
	
	
	// Use this for initialization
	void Start () {
		initUi();
		
		// With an empty list no page is loaded and m_howToIndex keeps its default of 0.
		if(m_howToTextureList.Count <= 0) { 
			return; 
		}
		
		m_howToIndex = 0;		
		loadCurrentIndexPage();
	}
	
	protected void initUi() {
		Rect bgInset = new Rect();
		bgInset.x = 0;
		bgInset.y = 0;
		bgInset.width = CommonLib.ActualGameScreenSize.x * CommonLib.GameScreenRatio.x;
		bgInset.height = CommonLib.ActualGameScreenSize.y * CommonLib.GameScreenRatio.y;
		
		m_howToContent.guiTexture.pixelInset = bgInset;
		
		m_btnBack.guiTexture.texture = m_backButtonTexture;
		
		Rect btnBackInset = m_btnBack.guiTexture.pixelInset;
		// The Back button is centred on ActualGameScreenSize.x using its unscaled width, and the
		// result is then scaled. E.g. 800 and 200 with ratio 1.5 gives (600/2)*1.5 = 450.
		btnBackInset.x = (CommonLib.ActualGameScreenSize.x - btnBackInset.width) / 2 * CommonLib.GameScreenRatio.x;
		btnBackInset.y = 15 * CommonLib.GameScreenRatio.y;
		btnBackInset.width = btnBackInset.width * CommonLib.GameScreenRatio.x;
		btnBackInset.height = btnBackInset.height * CommonLib.GameScreenRatio.y;
		m_btnBack.guiTexture.pixelInset = btnBackInset;


		m_btnNext.guiTexture.texture = m_nextButtonTexture;

		Rect btnNextInset = m_btnNext.guiTexture.pixelInset;
		// Next and Prev use fixed design positions (x 530 and 100, y 23), multiplied by the ratio.
		btnNextInset.x = 530 * CommonLib.GameScreenRatio.x;
		btnNextInset.y = 23 * CommonLib.GameScreenRatio.y;
		btnNextInset.width = btnNextInset.width * CommonLib.GameScreenRatio.x;
		btnNextInset.height = btnNextInset.height * CommonLib.GameScreenRatio.y;
		m_btnNext.guiTexture.pixelInset = btnNextInset;


		m_btnPrev.guiTexture.texture = m_prevButtonTexture;

		Rect btnPrevInset = m_btnPrev.guiTexture.pixelInset;
		btnPrevInset.x = 100 * CommonLib.GameScreenRatio.x;
		btnPrevInset.y = 23 * CommonLib.GameScreenRatio.y;
		btnPrevInset.width = btnPrevInset.width * CommonLib.GameScreenRatio.x;
		btnPrevInset.height = btnPrevInset.height * CommonLib.GameScreenRatio.y;
		m_btnPrev.guiTexture.pixelInset = btnPrevInset;

		// With zero or one page there is nothing to step through, so both arrows and their
		// children are deactivated.
		if(m_howToTextureList.Count <= 1) { 
			m_btnPrev.SetActiveRecursively(false);
			m_btnNext.SetActiveRecursively(false);
		}
		
	}
	
	protected void next() {
		if(m_howToTextureList.Count <= 0) { return; }
		
		// Wraps forward: with 3 pages, index 2 becomes 3, which resets to 0.
		m_howToIndex++;
		if(m_howToIndex >= m_howToTextureList.Count) {
			m_howToIndex = 0;
		}
		
		loadCurrentIndexPage();
	}
	
	protected void prev() {
		if(m_howToTextureList.Count <= 0) { return; }
		
		// Wraps backward: index 0 becomes -1, which resets to Count-1.
		m_howToIndex--;
		if(m_howToIndex < 0) {
			m_howToIndex = m_howToTextureList.Count-1;
		}
		
		loadCurrentIndexPage();
	}
	
	protected void loadCurrentIndexPage() {
		// Needs m_howToIndex in range. next and prev keep it there, and Start only loads when the
		// list is non-empty.
		m_howToContent.guiTexture.texture = m_howToTextureList[m_howToIndex];
	}
	
	public static void nextPage() {
		m_howTo.next();
	}
	
	public static void prevPage() {
		m_howTo.prev();
	}
}
