/*
 * Lazily created singleton that forwards link queries to one LinkBoard. init rebuilds that board
 * from BarrierData and must be called before any other method.
 */
using UnityEngine;

public class LinkUpProcessor {
	private static LinkUpProcessor processor;

	public static LinkUpProcessor getInstance() {
		if (processor == null) {
			processor = new LinkUpProcessor ();
		}
		return processor;
	}
	private LinkBoard _linkBoard;
	public LinkBoard linkBoard{
		get { return _linkBoard; }
		set { _linkBoard = value; }
	}

	public void init(BarrierData barrierData ){
		linkBoard = new LinkBoard ();
		linkBoard.initBoard (barrierData);
	}

	public bool isCanLink(LinkPoint point1, LinkPoint point2) {
		return linkBoard.isCanLink (point1, point2);
	}

	public LinkDesc link(LinkPoint point1, LinkPoint point2) {
		return linkBoard.link (point1, point2);
	}

	/**
     * 当前布局是否还存在连连看
     */
	public bool linkExist() {
		// True when the board's recommendation search finds a link.
		return linkBoard.recommand();
	}

    /**
     * 推荐连个可连接的连接点
     */
    public LinkPoint[] recommand() {
		// Runs the board's search, then returns the recommended link's points only when its state
		// is Available, and null otherwise.
		linkBoard.recommand ();
		Link link = linkBoard.recommandLink;
		if(link==null){
			return null;
		}
		if(link.state!=LinkState.Available){
			return null;
		}
		return link.points;
    }
}
